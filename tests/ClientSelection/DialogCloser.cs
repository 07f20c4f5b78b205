using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.ClientSelection
{
    /// <summary>
    /// Hands every modal dialog whose type name contains typeName to an action (a timer of the test
    /// thread ticks inside the dialog's message loop), so no test waits on a dialog.
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> m_handled = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public DialogCloser(string typeName, Action<Form> onDialog)
        {
            m_timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.GetType().Name.Contains(typeName) && !m_handled.Contains(f)).ToList())
                {
                    m_handled.Add(form);
                    Texts.Add(form.Text);
                    onDialog(form);
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
