/*
 * A modal message box with caption, text, one of the system icons, the buttons added in order and,
 * when AllowSaveResponse is set, a "don't show again" checkbox labelled SaveResponseText. Show returns
 * the clicked button's DialogResult name ("OK", "Yes", "No"; "Cancel" when the box is closed
 * otherwise) and sets SaveResponse to the checkbox state. With UseSavedResponse, a response saved by an
 * earlier Show of this box is returned without showing it again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.MsgBoxLib
{
    public class MessageBoxExtended
    {
        #region member
        private readonly List<MessageBoxExButtons> m_buttons = new List<MessageBoxExButtons>();
        private string m_savedResponse;
        #endregion

        #region properties
        public string Caption { get; set; } = "";
        public string Text { get; set; } = "";
        public MessageBoxExIcon Icon { get; set; } = MessageBoxExIcon.Information;
        public FormStartPosition StartPosition { get; set; } = FormStartPosition.CenterParent;
        public bool ShowInTaskbar { get; set; }
        public bool AllowSaveResponse { get; set; }
        public bool UseSavedResponse { get; set; }
        public string SaveResponseText { get; set; } = "Diese Meldung nicht mehr anzeigen";
        /// <summary>
        /// True when the "don't show again" checkbox was ticked in the last Show.
        /// </summary>
        public bool SaveResponse { get; private set; }
        #endregion

        public void AddButton(MessageBoxExButtons button)
        {
            m_buttons.Add(button);
        }

        public string Show(IWin32Window owner)
        {
            if (UseSavedResponse && m_savedResponse != null)
            {
                return m_savedResponse;
            }

            using (Form frm = new Form())
            {
                CheckBox chkSave = new CheckBox();
                buildForm(frm, chkSave);
                string response = frm.ShowDialog(owner).ToString();
                SaveResponse = AllowSaveResponse && chkSave.Checked;
                if (SaveResponse)
                {
                    m_savedResponse = response;
                }
                return response;
            }
        }

        #region private

        private void buildForm(Form frm, CheckBox chkSave)
        {
            const int margin = 12;
            frm.Text = Caption;
            frm.StartPosition = StartPosition;
            frm.ShowInTaskbar = ShowInTaskbar;
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.MinimizeBox = false;
            frm.MaximizeBox = false;

            PictureBox picIcon = new PictureBox();
            picIcon.Image = getIcon().ToBitmap();
            picIcon.SetBounds(margin, margin, 32, 32);
            frm.Controls.Add(picIcon);

            Label lblText = new Label();
            Size textSize = TextRenderer.MeasureText(Text, frm.Font, new Size(400, 0), TextFormatFlags.WordBreak);
            lblText.Text = Text;
            lblText.SetBounds(picIcon.Right + margin, margin, textSize.Width + 4, Math.Max(textSize.Height + 4, 32));
            frm.Controls.Add(lblText);

            int y = lblText.Bottom + margin;
            if (AllowSaveResponse)
            {
                chkSave.Text = SaveResponseText;
                chkSave.AutoSize = true;
                chkSave.Location = new Point(lblText.Left, y);
                frm.Controls.Add(chkSave);
                y = chkSave.Bottom + margin;
            }

            int width = Math.Max(lblText.Right, chkSave.Right) + margin;
            int x = margin;
            Button[] buttons = new Button[m_buttons.Count];
            for (int i = 0; i < m_buttons.Count; i++)
            {
                buttons[i] = new Button();
                buttons[i].Text = getButtonText(m_buttons[i]);
                buttons[i].DialogResult = (DialogResult)m_buttons[i];
                buttons[i].SetBounds(x, y, 80, 26);
                frm.Controls.Add(buttons[i]);
                x = buttons[i].Right + 6;
            }
            width = Math.Max(width, x + margin);
            // The buttons sit at the right edge, as in a standard message box.
            foreach (Button btn in buttons)
            {
                btn.Left += width - x - margin + 6;
            }
            if (buttons.Length > 0)
            {
                frm.AcceptButton = buttons[0];
            }
            frm.ClientSize = new Size(width, y + 26 + margin);
        }

        private Icon getIcon()
        {
            switch (Icon)
            {
                case MessageBoxExIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxExIcon.Question:
                    return SystemIcons.Question;
                default:
                    return SystemIcons.Information;
            }
        }

        private static string getButtonText(MessageBoxExButtons button)
        {
            switch (button)
            {
                case MessageBoxExButtons.Yes:
                    return "&Ja";
                case MessageBoxExButtons.No:
                    return "&Nein";
                default:
                    return "OK";
            }
        }

        #endregion
    }
}
