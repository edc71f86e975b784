/*
 * Tests the shared undo/redo manager through a small holder whose setter pushes its old value,
 * paired with an operation that sets that value back. Each test first calls Fresh, which clears
 * the single instance returned by Instance(). It then sets values and drives Undo and Redo. The
 * tests check the order in which values are restored, that a new push drops the redo entries, that
 * a transaction groups its pushes into one step, that saving and restoring a stack condition trims
 * the stacks, and which status events fire when the stacks turn empty or non-empty.
 */
using System.Collections.Generic;
using UndoMethods;
using Xunit;

// One class: the manager is a single shared instance, so these tests must not run in parallel.
public class UndoRedoManagerTests {
    // Like the Posizione setter of the widgets: each change pushes the old value with an
    // operation that sets it back through the same setter.
    class Holder {
        int value;
        public int Value {
            get { return value; }
            set {
                // The push happens before the field changes, so the operation captures the old
                // value. Undo and Redo run this same setter, which pushes again, and the tests
                // below show the manager files those pushes as the matching redo and undo steps.
                UndoRedoManager.Instance().Push(new UndoRedoOperation<int>(v => Value = v), this.value, "Set");
                this.value = value;
            }
        }
    }

    /// <summary>
    /// Clear empties both stacks of the shared instance, so operations left by an earlier test
    /// cannot be undone here.
    /// </summary>
    static UndoRedoManager Fresh() {
        var m = UndoRedoManager.Instance();
        m.Clear();
        return m;
    }

    [Fact]
    public void UndoAndRedoRestoreEachValueInOrder() {
        var m = Fresh();
        var h = new Holder();
        // The three sets push 0, 1 and 2. Undo, Undo, Redo, Redo then gives 2, 1, 2, 3. The third
        // Redo finds nothing and the value stays 3. Of the four Undos, three return the value to 0
        // and the last finds an empty stack.
        h.Value = 1; h.Value = 2; h.Value = 3;
        m.Undo(); Assert.Equal(2, h.Value);
        m.Undo(); Assert.Equal(1, h.Value);
        m.Redo(); Assert.Equal(2, h.Value);
        m.Redo(); Assert.Equal(3, h.Value);
        m.Redo(); Assert.Equal(3, h.Value);
        m.Undo(); m.Undo(); m.Undo(); m.Undo();
        Assert.Equal(0, h.Value);
    }

    [Fact]
    public void APushAfterAnUndoEmptiesTheRedoStack() {
        var m = Fresh();
        var h = new Holder();
        h.Value = 1; h.Value = 2;
        m.Undo();
        // Setting 5 while at 1 throws away the redo entry for 2. So the Redo that follows does
        // nothing, and Undo goes back to 1.
        h.Value = 5;
        m.Redo();
        Assert.Equal(5, h.Value);
        m.Undo();
        Assert.Equal(1, h.Value);
    }

    [Fact]
    public void ATransactionUndoesAndRedoesAsOneStep() {
        var m = Fresh();
        var a = new Holder(); var b = new Holder();
        a.Value = 1;
        // The three pushes inside the using block become one step. One Undo brings a from 3 back
        // to 1 and b from 7 back to 0. After Redo, two Undos take a from 3 to 1 and then to 0.
        using (new UndoTransaction("both")) { a.Value = 2; b.Value = 7; a.Value = 3; }
        m.Undo();
        Assert.Equal(1, a.Value); Assert.Equal(0, b.Value);
        m.Redo();
        Assert.Equal(3, a.Value); Assert.Equal(7, b.Value);
        m.Undo(); m.Undo();
        Assert.Equal(0, a.Value);
    }

    [Fact]
    public void RestoreStackConditionDropsWhatWasPushedAfterTheSave() {
        var m = Fresh();
        var h = new Holder();
        h.Value = 1;
        // Right after the save, HasUndoCollectionOperations is false, so it counts only what is
        // pushed after the mark. Restoring drops those entries and any redo entries. The push from
        // before the save survives, which is why the last Undo returns the value to 0.
        m.saveStackCondition();
        Assert.False(m.HasUndoCollectionOperations);
        h.Value = 2; h.Value = 3;
        Assert.True(m.HasUndoCollectionOperations);
        m.Undo();
        Assert.True(m.HasRedoCollectionOperations);
        m.restoreStackCondition();
        Assert.False(m.HasUndoCollectionOperations);
        Assert.False(m.HasRedoCollectionOperations);
        m.Undo();
        Assert.Equal(0, h.Value);
    }

    [Fact]
    public void StatusEventsReportTheStacksTurningEmptyAndNonEmpty() {
        var m = Fresh();
        var undo = new List<bool>(); var redo = new List<bool>();
        // The handlers are kept in locals so the same delegate instances can be removed in
        // finally. Otherwise, later tests on the shared manager would keep writing into these
        // lists.
        UndoRedoManager.OnStackStatusChanged u = has => undo.Add(has), r = has => redo.Add(has);
        m.UndoStackStatusChanged += u; m.RedoStackStatusChanged += r;
        try {
            var h = new Holder();
            h.Value = 1; h.Value = 2;
            m.Undo(); m.Undo();
            m.Redo();
            m.Clear();
        } finally {
            m.UndoStackStatusChanged -= u; m.RedoStackStatusChanged -= r;
        }
        // Undo events: true on the first push, false after the second Undo, true on Redo, false on
        // Clear. Redo events: true on the first Undo and false only on Clear, because one entry is
        // still left after the Redo. The second push fires nothing, so events report only changes
        // of state.
        Assert.Equal(new[] { true, false, true, false }, undo);
        Assert.Equal(new[] { true, false }, redo);
    }
}
