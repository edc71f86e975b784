/*
 * STAND-IN for the ExternalInterface bridge of the Flash Player control, written from its callers.
 * Call records what the program tells the stage on the stand-in control. Once a handler is
 * attached, the stand-in plays the movie's start: it posts isReady and then setSWFIsReady to the
 * control's thread, as the real movie does when it has loaded.
 */
using System;
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace Flash.External {
    public delegate object ExternalInterfaceCallEventHandler(object sender, ExternalInterfaceCallEventArgs e);

    public class ExternalInterfaceFunctionCall {
        public ExternalInterfaceFunctionCall(string functionName, object[] arguments) {
            FunctionName = functionName;
            Arguments = arguments ?? new object[0];
        }
        public string FunctionName { get; private set; }
        public object[] Arguments { get; private set; }
    }

    public class ExternalInterfaceCallEventArgs : EventArgs {
        public ExternalInterfaceCallEventArgs(ExternalInterfaceFunctionCall functionCall) {
            FunctionCall = functionCall;
        }
        public ExternalInterfaceFunctionCall FunctionCall { get; private set; }
    }

    public class ExternalInterfaceProxy {
        private readonly AxShockwaveFlash flash;
        private ExternalInterfaceCallEventHandler handlers;
        private bool started;

        public ExternalInterfaceProxy(AxShockwaveFlash flash) {
            this.flash = flash;
            flash.proxy = this;
        }

        public event ExternalInterfaceCallEventHandler ExternalInterfaceCall {
            add {
                handlers += value;
                if (!started) {
                    started = true;
                    if (flash.IsHandleCreated) PostStart(); else flash.HandleCreated += OnHandleCreated;
                }
            }
            remove { handlers -= value; }
        }

        private void OnHandleCreated(object sender, EventArgs e) {
            flash.HandleCreated -= OnHandleCreated;
            PostStart();
        }

        private void PostStart() {
            flash.BeginInvoke((MethodInvoker)delegate {
                Raise("isReady", new object[0]);
                Raise("setSWFIsReady", new object[0]);
            });
        }

        /// <summary>Sends a call to the movie; the stand-in records it. Safe from any thread.</summary>
        public object Call(string functionName, params object[] arguments) {
            flash.Record(functionName, arguments);
            return null;
        }

        internal object Raise(string functionName, object[] arguments) {
            ExternalInterfaceCallEventHandler h = handlers;
            return h == null ? null : h(this, new ExternalInterfaceCallEventArgs(new ExternalInterfaceFunctionCall(functionName, arguments)));
        }
    }
}
