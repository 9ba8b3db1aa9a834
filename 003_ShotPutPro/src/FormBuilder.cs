/*
 * Each helper creates a control, places it at the given coordinates and adds it to the parent's
 * Controls, so a window can be built in code without a designer file. HideOnClose turns a close by
 * the user into a hide, so the same form instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ShotPut_Pro
{
    /// <summary>
    /// Lays out the controls of ShotPut's small windows.
    /// </summary>
    internal static class FormBuilder
    {
        public static CheckBox AddCheckBox(Control parent, string name, string text, int y)
        {
            CheckBox box = new CheckBox { Name = name, Text = text, Location = new Point(6, y), AutoSize = true };
            parent.Controls.Add(box);
            return box;
        }

        public static void AddButton(Control parent, string name, string text, int x, int y, EventHandler click)
        {
            // A button grows with its text but never shrinks below 90 by 23, so short captions
            // keep a common size.
            Button button = new Button { Name = name, Text = text, Location = new Point(x, y), MinimumSize = new Size(90, 23), AutoSize = true, UseVisualStyleBackColor = true };
            button.Click += click;
            parent.Controls.Add(button);
        }

        public static Label AddLabel(Control parent, string name, string text, int x, int y)
        {
            Label label = new Label { Name = name, Text = text, Location = new Point(x, y), AutoSize = true };
            parent.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Makes the window hide rather than close when the user closes it, so that it can be shown again.
        /// </summary>
        public static void HideOnClose(Form form, Action hidden)
        {
            form.FormClosing += (sender, e) =>
            {
                // Closes the user did not start, such as an Application.Exit call or a Windows
                // shutdown, pass through and really close the form.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    form.Hide();
                    // The optional callback runs after the hide; a null callback is skipped.
                    hidden?.Invoke();
                }
            };
        }
    }
}
