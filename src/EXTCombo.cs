/*
 * A combo box whose drop-down part is a control handed in by AddControl (an IEXTCombo, such as
 * MultiSelectComboDropDownList): opening the combo shows that control below it in place of the
 * list, and when it closes the combo shows the control's DisplayText, or Instruction when that is
 * empty. The text change raises TextChanged, which is what the dialogs reload on.
 */
using System;
using System.Windows.Forms;

namespace ResponseUI
{
    public class EXTCombo : ComboBox
    {
        private Control m_control;
        private ToolStripControlHost m_host;
        private ToolStripDropDown m_dropDown;
        private bool m_clearingItems;
        private bool m_textChanged;

        public string Instruction { get; set; }

        public void AddControl(Control control)
        {
            m_control = control;
            m_host = new ToolStripControlHost(control);
            m_host.AutoSize = false;
            m_host.Margin = Padding.Empty;
            m_host.Padding = Padding.Empty;
            m_host.ControlAlign = System.Drawing.ContentAlignment.TopLeft;
            m_host.Size = control.Size;
            // Mono's host disposes its control from the finalizer thread too, which fails there;
            // it is disposed with the drop-down instead
            GC.SuppressFinalize(m_host);

            m_dropDown = new ToolStripDropDown();
            m_dropDown.Padding = Padding.Empty;
            m_dropDown.Items.Add(m_host);
            m_dropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);

            (control as IEXTCombo).CloseComboDelegate = new CloseComboHandler(CloseCombo);

            // the combo's own list is kept out of sight; the hosted control takes its place
            IntegralHeight = false;
            DropDownHeight = 1;
        }

        public void SetText(string text)
        {
            string previous = Text;
            m_textChanged = false;
            if (!Items.Contains(text))
            {
                // the list holds only the text shown, so it can be selected in every style
                m_clearingItems = true;
                Items.Clear();
                m_clearingItems = false;
                Items.Add(text);
            }
            SelectedItem = text;
            // Mono raises no TextChanged when a DropDownList combo changes its selection
            if (!m_textChanged && Text != previous)
            {
                base.OnTextChanged(EventArgs.Empty);
            }
        }

        public void DisableControls()
        {
            Enabled = false;
        }

        /// <summary>
        /// Shows the hosted control's text again, e.g. in its new order after the direction
        /// changed; the instruction stays while nothing is chosen.
        /// </summary>
        public void UpdateContent()
        {
            string text = (m_control as IEXTCombo).DisplayText;
            if (!string.IsNullOrEmpty(text))
            {
                SetText(text);
            }
        }

        private void CloseCombo()
        {
            m_dropDown.Close();
        }

        private void ShowControlText()
        {
            string text = (m_control as IEXTCombo).DisplayText;
            SetText(string.IsNullOrEmpty(text) ? Instruction : text);
        }

        private void ShowControl()
        {
            DroppedDown = false;
            (m_control as IEXTCombo).SetUserInterface();
            m_host.Width = Width;
            m_dropDown.Show(this, 0, Height);
            m_control.Size = m_host.Size;
            m_control.Focus();
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (m_control != null)
            {
                BeginInvoke(new MethodInvoker(ShowControl));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_clearingItems)
            {
                m_textChanged = true;
                base.OnTextChanged(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_dropDown != null)
            {
                m_dropDown.Dispose();
            }
            base.Dispose(disposing);
        }

        private void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ShowControlText();
        }
    }
}
