using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Beleginfo
{
    /// <summary>
    /// Runs a call of the control while a timer of the test thread (it ticks inside every modal
    /// loop) plays the user: each step waits for the newest visible form of this thread it matches
    /// and acts on it once per showing. A form still open after the last step or after 60 s is
    /// closed, so no test hangs on a dialog; Failed then says so.
    /// </summary>
    internal sealed class FormDriver
    {
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> m_steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly HashSet<Form> m_busy = new HashSet<Form>();
        public string Failed;

        public FormDriver On<T>(Action<T> act) where T : Form
        {
            return On(f => f.GetType() == typeof(T), f => act((T)f));
        }

        public FormDriver On(Func<Form, bool> match, Action<Form> act)
        {
            m_steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
            return this;
        }

        public void Run(Action call)
        {
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (Timer timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    List<Form> visible = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !f.InvokeRequired).ToList();
                    if (m_steps.Count == 0 || DateTime.Now > deadline)
                    {
                        // Leftovers: a form that no step is acting on any more.
                        if (visible.Count > 0 && (m_busy.Count == 0 || DateTime.Now > deadline))
                        {
                            Failed = Failed ?? "Offen geblieben: " + visible.Last().GetType().Name + " " + visible.Last().Text;
                            visible.Last().Close();
                        }
                        return;
                    }
                    Form form = visible.LastOrDefault(f => !m_busy.Contains(f) && m_steps.Peek().Key(f));
                    if (form == null) return;
                    Action<Form> act = m_steps.Dequeue().Value;
                    m_busy.Add(form);
                    form.BeginInvoke(new Action(() =>
                    {
                        try { act(form); }
                        catch (Exception ex) { Failed = Failed ?? ex.ToString(); form.Close(); }
                        m_busy.Remove(form);
                    }));
                };
                timer.Start();
                call();
            }
            if (Failed == null && m_steps.Count > 0) Failed = m_steps.Count + " Schritt(e) nicht erreicht";
        }

        /// <summary>A message box of MsgBoxLib: its text, then its first button.</summary>
        public static string Answer(Form box)
        {
            string text = box.Controls.OfType<Label>().First().Text;
            ((Button)box.AcceptButton).PerformClick();
            return text;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
