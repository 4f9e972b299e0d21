/*
 * Tracks the WinForms controls shown through it so they can all be hidden together. HideAll hides
 * every tracked control and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DigitalTwin
{
    internal class ControlShowingManager
    {
        public void ShowControl(System.Windows.Forms.Control control)
        {
            control.Show();
            // The Contains check keeps a control from being listed twice when it is shown more
            // than once.
            if (!_controls.Contains(control))
                _controls.AddLast(control);
        }

        public void HideAll()
        {
            foreach (System.Windows.Forms.Control control in _controls)
                control.Hide();
            _controls.Clear();
        }

        public void HideControl(System.Windows.Forms.Control control)
        {
            control.Hide();
            _controls.Remove(control);
        }

        private System.Collections.Generic.LinkedList<System.Windows.Forms.Control> _controls = new LinkedList<System.Windows.Forms.Control>();
    }
}
