/*
 * Drives the viewer's protected mouse handlers, its key handlers and its private context menu,
 * then reads the result from the workpiece list that the kernel sends to a callback. Each test
 * gets a new viewer and a STEP file holding three solids. The constructor loads that file through
 * a second EditorProxy and fits the view. _list is replaced each time the callback fires, so it
 * always holds the latest list. X turns a workpiece index into a screen x, assuming the fitted
 * layout of three unit squares in a row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using Newtonsoft.Json.Linq;
using TPartEditor;
using Xunit;

namespace PartEditor.Tests
{
    /// <summary>
    /// The viewer's mouse, key and menu handlers driving the editor kernel through EditorProxy, seen
    /// through the "updataList" callback the main window listens to. EditorClientSocket and TFrmMain
    /// are not tested: they name WPF's Window, which Mono does not have.
    /// </summary>
    public class TFrmOCCViewerTests : IDisposable
    {
        private readonly TestViewer _viewer = new TestViewer();
        private readonly string _stepFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".stp");
        /// <summary>
        /// Set only by the callback, it reflects whatever the kernel last reported.
        /// </summary>
        private JArray _list;

        public TFrmOCCViewerTests()
        {
            // A second bridge over the one kernel, standing where TFrmMain and EditFile call it.
            var proxy = new EditorProxy();
            // The callback keeps the "params" array and returns an empty reply.
            proxy.InitCallBackConnect(s => { _list = (JArray)JObject.Parse(s)["params"]; return ""; });

            // Three solids, loaded and fitted as EditFile does; the kernel lays them out in a row.
            File.WriteAllText(_stepFile, string.Join("\n", Enumerable.Range(1, 3).Select(i => $"#{i}=MANIFOLD_SOLID_BREP('',#9);")));
            proxy.BeginCommand("IOCommand");
            proxy.SetCmdParam("loadWorkpiece", new JObject { ["path"] = _stepFile }.ToString());
            // Fitting fixes the layout that X relies on.
            _viewer.FitAll();
        }

        public void Dispose()
        {
            _viewer.Dispose();
            // Removes the temporary STEP file each test created.
            File.Delete(_stepFile);
        }

        [Fact]
        public void ClickPicksTheWorkpieceUnderTheCursorAndCtrlClickAddsOne()
        {
            // Clicks without a y value land on the vertical middle, where the row of squares lies.
            Click(MouseButtons.Left, X(0));
            Assert.Equal(new[] { true, false, false }, Selected());

            _viewer.OnKeyDown(Key.LeftCtrl);
            Click(MouseButtons.Left, X(2));
            // Ctrl is held only for the second click, so that click adds to the selection instead
            // of replacing it.
            _viewer.OnKeyUp(Key.LeftCtrl);
            Assert.Equal(new[] { true, false, true }, Selected());

            // A point near the corner hits no workpiece, so the click clears the selection.
            Click(MouseButtons.Left, 2, 2);
            Assert.Equal(new[] { false, false, false }, Selected());
        }

        [Fact]
        public void LeftDragSelectsTheWorkpiecesInsideTheRectangle()
        {
            _viewer.Down(MouseButtons.Left, 1, 1);
            _viewer.Move(MouseButtons.Left, X(1) + 40, _viewer.ClientSize.Height - 1);
            // The rectangle runs from the top-left corner to 40 pixels right of the second
            // workpiece's middle at the bottom row, so it takes the first two and stops short of
            // the third.
            _viewer.Up(MouseButtons.Left, X(1) + 40, _viewer.ClientSize.Height - 1);

            Assert.Equal(new[] { true, true, false }, Selected());
        }

        [Fact]
        public void ShiftDragPansInsteadOfSelectingAndShiftMiddleFitsAgain()
        {
            var step = X(1) - X(0);
            _viewer.OnKeyDown(Key.LeftShift);
            _viewer.Down(MouseButtons.Left, 10, 10);
            _viewer.Move(MouseButtons.Left, 10 + step, 10);
            _viewer.Up(MouseButtons.Left, 10 + step, 10);
            // While Shift is held, the drag pans the view by one workpiece spacing and selects
            // nothing.
            Assert.Null(_list.FirstOrDefault(w => (bool)w["isSelected"]));

            _viewer.OnKeyUp(Key.LeftShift);
            Click(MouseButtons.Left, X(1));
            // After the pan, the middle point of workpiece 1 now shows workpiece 0.
            Assert.Equal(new[] { true, false, false }, Selected());

            _viewer.OnKeyDown(Key.LeftShift);
            Click(MouseButtons.Middle, 10, 10);
            _viewer.OnKeyUp(Key.LeftShift);
            Click(MouseButtons.Left, X(1));
            // Shift with a middle click refits the view, so X(1) hits workpiece 1 again.
            Assert.Equal(new[] { false, true, false }, Selected());
        }

        [Fact]
        public void MenuInvertsAndDeletesAndCtrlZYUndoAndRedo()
        {
            var uuids = _list.Select(w => (string)w["uuid"]).ToArray();
            Click(MouseButtons.Left, X(0));

            // The invert item flips the single selection to the other two.
            MenuItem("反选").PerformClick();
            Assert.Equal(new[] { false, true, true }, Selected());

            MenuItem("删除已选 (Delete)").PerformClick();
            // Deleting removes the two selected workpieces and leaves only the first uuid.
            Assert.Equal(new[] { uuids[0] }, Uuids());

            _viewer.OnKeyDown(Key.LeftCtrl);
            _viewer.OnKeyDown(Key.Z);
            // Ctrl stays down through Z and Y, so both are shortcuts: Z restores all three
            // workpieces with their selection.
            Assert.Equal(uuids, Uuids());
            Assert.Equal(new[] { false, true, true }, Selected());

            _viewer.OnKeyDown(Key.Y);
            _viewer.OnKeyUp(Key.LeftCtrl);
            Assert.Equal(new[] { uuids[0] }, Uuids());

            // The menu's undo and redo items repeat the same steps as the shortcuts.
            MenuItem("撤销 (Ctrl+Z)").PerformClick();
            Assert.Equal(uuids, Uuids());
            MenuItem("重做 (Ctrl+Y)").PerformClick();
            Assert.Equal(new[] { uuids[0] }, Uuids());
        }

        /// <summary>Screen x of the middle of workpiece i; y is the middle of the view.</summary>
        private int X(int a_index)
        {
            // Fitted: the row of three unit squares 0.5 apart spans 80% of the width.
            var width = _viewer.ClientSize.Width;
            // The row is 3 + 2 × 0.5 = 4 units long, and square i is centred at 1.5i + 0.5. For a
            // width of 400 this gives 80, 200 and 320.
            return (int)(width * 0.1 + width * 0.8 * (a_index * 1.5 + 0.5) / 4);
        }

        private void Click(MouseButtons a_button, int a_x, int? a_y = null)
        {
            var y = a_y ?? _viewer.ClientSize.Height / 2;
            _viewer.Down(a_button, a_x, y);
            _viewer.Up(a_button, a_x, y);
        }

        private bool[] Selected()
        {
            return _list.Select(w => (bool)w["isSelected"]).ToArray();
        }

        private string[] Uuids()
        {
            return _list.Select(w => (string)w["uuid"]).ToArray();
        }

        private System.Windows.Forms.MenuItem MenuItem(string a_text)
        {
            // Reads the private field workpieceMenu by name, so renaming it breaks these tests.
            var menu = (ContextMenu)typeof(TFrmOCCViewer).GetField("workpieceMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_viewer);
            // Single requires exactly one item with this text.
            return menu.MenuItems.Cast<System.Windows.Forms.MenuItem>().Single(m => m.Text == a_text);
        }

        /// <summary>
        /// Exposes the protected mouse handlers. Down and Up pass a click count of 1, and Move
        /// passes 0.
        /// </summary>
        private class TestViewer : TFrmOCCViewer
        {
            public void Down(MouseButtons a_button, int a_x, int a_y)
            {
                OnMouseDown(new MouseEventArgs(a_button, 1, a_x, a_y, 0));
            }

            public void Move(MouseButtons a_button, int a_x, int a_y)
            {
                OnMouseMove(new MouseEventArgs(a_button, 0, a_x, a_y, 0));
            }

            public void Up(MouseButtons a_button, int a_x, int a_y)
            {
                OnMouseUp(new MouseEventArgs(a_button, 1, a_x, a_y, 0));
            }
        }
    }
}
