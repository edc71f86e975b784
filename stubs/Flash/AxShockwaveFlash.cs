/*
 * STAND-IN for the Flash Player ActiveX control, which is a host program that can't run here (and
 * AxHost throws under Mono). It is a plain Control written from its callers: LoadMovie, OcxState
 * and ISupportInitialize. It plays no movie; it keeps the movie's path and every call that the
 * program sends to the stage, and paints them, so that a user or a test can see what the stage was
 * told. CallFromMovie lets a test or a user play the movie's side of the conversation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects {
    public class AxShockwaveFlash : Control, ISupportInitialize {
        private readonly List<string> calls = new List<string>();
        internal Flash.External.ExternalInterfaceProxy proxy;

        public AxHost.State OcxState { get; set; }

        /// <summary>The path last passed to LoadMovie.</summary>
        public string Movie { get; private set; }

        public void LoadMovie(int layer, string url) {
            Movie = url;
            RefreshView();
        }

        /// <summary>Every call the program made on the stage, as "name(arg, arg)", oldest first.</summary>
        public string[] Calls {
            get { lock (calls) return calls.ToArray(); }
        }

        public void ClearCalls() {
            lock (calls) calls.Clear();
        }

        /// <summary>Plays the movie's side: raises the proxy's ExternalInterfaceCall and returns its answer.</summary>
        public object CallFromMovie(string functionName, params object[] arguments) {
            return proxy == null ? null : proxy.Raise(functionName, arguments);
        }

        internal void Record(string functionName, object[] arguments) {
            string text = functionName + "(" + string.Join(", ", Array.ConvertAll(arguments ?? new object[0], a => Convert.ToString(a))) + ")";
            lock (calls) calls.Add(text);
            RefreshView();
        }

        private void RefreshView() {
            if (IsHandleCreated && !IsDisposed) {
                try { BeginInvoke((MethodInvoker)Invalidate); } catch (InvalidOperationException) { }
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            string[] all = Calls;
            var lines = new List<string> { "Flash stand-in: " + (Movie ?? "(no movie)") };
            int rows = Math.Max(1, Height / Font.Height - 2);
            for (int i = Math.Max(0, all.Length - rows); i < all.Length; i++) lines.Add(all[i]);
            e.Graphics.DrawString(string.Join("\n", lines), Font, SystemBrushes.ControlText, 4, 4);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
