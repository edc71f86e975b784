/*
 * The shared undo/redo history of the configurator. Each change pushes the operation that reverts
 * it together with the data it needs; undoing runs that operation, which pushes its own inverse,
 * and the manager files that push on the redo stack (and the other way round while redoing).
 * Pushes made inside an UndoTransaction, or while one entry is undone or redone, form one entry.
 */
using System;
using System.Collections.Generic;

namespace UndoMethods
{
    /// <summary>An operation that restores a state from the data pushed with it.</summary>
    public delegate void UndoRedoOperation<T>(T data);

    public class UndoRedoManager
    {
        public delegate void OnStackStatusChanged(bool hasItems);
        public event OnStackStatusChanged UndoStackStatusChanged;
        public event OnStackStatusChanged RedoStackStatusChanged;

        private class Entry
        {
            public string description;
            public int sequence;
            public List<Action> steps = new List<Action>();
        }

        private enum Mode { Normal, Undoing, Redoing }

        private static UndoRedoManager instance;
        private List<Entry> undoStack = new List<Entry>();
        private List<Entry> redoStack = new List<Entry>();
        private List<Entry> savedUndo, savedRedo;
        private int savedSequence = int.MaxValue;
        private int nextSequence;
        private Mode mode = Mode.Normal;
        private Entry group;
        private int groupDepth;
        private bool undoHadItems, redoHadItems;

        public static UndoRedoManager Instance()
        {
            if (instance == null)
                instance = new UndoRedoManager();
            return instance;
        }

        /// <summary>Whether the newest undo entry was pushed after the last saveStackCondition.</summary>
        public bool HasUndoCollectionOperations
        {
            get { return undoStack.Count > 0 && undoStack[undoStack.Count - 1].sequence >= savedSequence; }
        }

        /// <summary>Whether the newest redo entry was made after the last saveStackCondition.</summary>
        public bool HasRedoCollectionOperations
        {
            get { return redoStack.Count > 0 && redoStack[redoStack.Count - 1].sequence >= savedSequence; }
        }

        public void Push<T>(UndoRedoOperation<T> op, T data, string description)
        {
            Action step = () => op(data);
            if (group != null)
            {
                group.steps.Add(step);
                return;
            }
            Entry entry = NewEntry(description);
            entry.steps.Add(step);
            File(entry);
        }

        public void Undo()
        {
            Replay(undoStack, Mode.Undoing);
        }

        public void Redo()
        {
            Replay(redoStack, Mode.Redoing);
        }

        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            Notify();
        }

        public void saveStackCondition()
        {
            savedUndo = new List<Entry>(undoStack);
            savedRedo = new List<Entry>(redoStack);
            savedSequence = nextSequence;
        }

        /// <summary>Drops what was pushed since saveStackCondition: both stacks return to the saved state.</summary>
        public void restoreStackCondition()
        {
            if (savedUndo == null)
                return;
            undoStack = new List<Entry>(savedUndo);
            redoStack = new List<Entry>(savedRedo);
            Notify();
        }

        internal void BeginGroup(string description)
        {
            if (groupDepth++ == 0)
                group = NewEntry(description);
        }

        internal void EndGroup()
        {
            if (--groupDepth > 0)
                return;
            Entry done = group;
            group = null;
            if (done.steps.Count > 0)
                File(done);
        }

        private Entry NewEntry(string description)
        {
            return new Entry { description = description, sequence = nextSequence++ };
        }

        // Files a finished entry: the inverse of an undo goes to the redo stack, that of a redo to
        // the undo stack, and a new change to the undo stack, ending the redo history.
        private void File(Entry entry)
        {
            if (mode == Mode.Undoing)
                redoStack.Add(entry);
            else
            {
                if (mode == Mode.Normal)
                    redoStack.Clear();
                undoStack.Add(entry);
            }
            Notify();
        }

        // Runs the newest entry of the stack, newest step first, collecting the inverses it pushes
        // into one entry.
        private void Replay(List<Entry> stack, Mode replayMode)
        {
            if (stack.Count == 0 || mode != Mode.Normal)
                return;
            Entry entry = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            mode = replayMode;
            BeginGroup(entry.description);
            try
            {
                for (int i = entry.steps.Count - 1; i >= 0; i--)
                    entry.steps[i]();
            }
            finally
            {
                EndGroup();
                mode = Mode.Normal;
                Notify();
            }
        }

        private void Notify()
        {
            bool undoHasItems = undoStack.Count > 0, redoHasItems = redoStack.Count > 0;
            if (undoHasItems != undoHadItems)
            {
                undoHadItems = undoHasItems;
                if (UndoStackStatusChanged != null) UndoStackStatusChanged(undoHasItems);
            }
            if (redoHasItems != redoHadItems)
            {
                redoHadItems = redoHasItems;
                if (RedoStackStatusChanged != null) RedoStackStatusChanged(redoHasItems);
            }
        }
    }

    /// <summary>Pushes made inside one using block undo and redo as one step.</summary>
    public class UndoTransaction : IDisposable
    {
        private bool open = true;

        public UndoTransaction(string description)
        {
            UndoRedoManager.Instance().BeginGroup(description);
        }

        public void Dispose()
        {
            if (!open)
                return;
            open = false;
            UndoRedoManager.Instance().EndGroup();
        }
    }
}
