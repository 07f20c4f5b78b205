using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Buchungsinfo
{
    /// <summary>
    /// Runs a start on an STA thread while a timer of that thread (it ticks inside every modal loop)
    /// plays the user: it hands the newest visible form to the next step, which returns true once it
    /// has acted. Steps only post clicks (BeginInvoke), so a dialog they open never blocks the
    /// timer. Forms still open after the last step or after 60 s are closed and reported. Forms of
    /// other threads (tests running in parallel) are left alone.
    /// </summary>
    internal static class Ui
    {
        internal static void Run(Action start, params Func<Form, bool>[] steps)
        {
            Exception error = null;
            int next = 0, rest = 0;
            Thread thread = new Thread(() =>
            {
                DateTime deadline = DateTime.Now.AddSeconds(60);
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 })
                {
                    timer.Tick += (s, e) =>
                    {
                        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !f.InvokeRequired);
                        if (top == null)
                        {
                            return;
                        }
                        if (next == steps.Length || error != null || DateTime.Now > deadline)
                        {
                            if (error == null && next == steps.Length && ++rest < 10)
                            {
                                return;
                            }
                            error = error ?? new Exception("Offen geblieben: " + top.GetType().Name + " " + top.Text);
                            top.Close();
                            return;
                        }
                        try
                        {
                            if (steps[next](top))
                            {
                                next++;
                            }
                            else if (top.GetType().Name == "MessageBoxForm")
                            {
                                error = new Exception("Unerwartete Meldung: " + Meldung(top));
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                    };
                    timer.Start();
                    try
                    {
                        start();
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception("Oberfläche: " + error.Message, error);
            }
            if (next < steps.Length)
            {
                throw new Exception("Schritt " + next + " nicht erreicht");
            }
        }

        /// <summary>The text of a message box of Windows Forms (Mono's MessageBoxForm).</summary>
        internal static string Meldung(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static bool Click(Form form, string button)
        {
            Button b = Find<Button>(form, button);
            form.BeginInvoke(new Action(b.PerformClick));
            return true;
        }

        internal static bool Close(Form form)
        {
            form.BeginInvoke(new Action(form.Close));
            return true;
        }
    }
}
