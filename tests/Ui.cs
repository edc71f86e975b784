// Test helper shared by the test projects: runs WinForms code on one STA thread and pumps messages,
// reads private fields and makes fresh temp folders.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

static class Ui {
    /// <summary>Runs body on a fresh STA thread (WinForms wants one UI thread) and rethrows its failure.</summary>
    public static void Run(Action body) {
        Exception failure = null;
        var t = new Thread(() => { try { body(); } catch (Exception e) { failure = e; } });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        // This test's fonts and bitmaps are finalized now, not beside the next test's drawing:
        // libgdiplus (fontconfig) corrupts its heap when fonts are made and freed on two threads.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        if (failure != null) throw new Exception("UI thread failed", failure);
    }

    /// <summary>Mono sends every WinForms post (BackgroundWorker, SynchronizationContext) to the
    /// thread that made the first window in the process; point it at this thread (tests that wait
    /// for a BackgroundWorker's completion or a SynchronizationContext post call it).</summary>
    public static void PostsHere() {
        var control = new Control();
        control.CreateControl();
        FieldInfo f = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
        if (f != null) f.SetValue(null, control);
    }

    /// <summary>The value of o's field name, public or not.</summary>
    public static T Field<T>(object o, string name) {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>A new empty folder under the temp folder.</summary>
    public static string NewFolder() {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pulsarcfg-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    /// <summary>Pumps messages until done() holds or the time runs out; returns done().</summary>
    public static bool PumpUntil(Func<bool> done, int milliseconds = 5000) {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        return done();
    }
}
