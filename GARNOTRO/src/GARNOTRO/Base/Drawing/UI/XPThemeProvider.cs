/*
 * Sets system flat style on the buttons and group boxes of forms as they load, on Windows versions
 * that the check treats as XP or later. XPThemeProvider is a designer extender that records an
 * on/off flag for each form and attaches or detaches one shared Load handler. That handler passes
 * the loaded form to WindowXPThemeHelper, which walks the form's descendant controls with
 * DlgControlRecurser and restyles each match.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace GARNOTRO.Base.Drawing.UI
{
  [ProvideProperty("EnableXPTheme", typeof(Form))]
  public class XPThemeProvider
       : Component, IExtenderProvider
  {
     public XPThemeProvider()
        {

        }
     /// <summary>
     /// Only forms get the extender property; any other object, including null, is refused.
     /// </summary>
     public bool CanExtend(object o)
     {
        if (o is Form)
           return true;
        else
           return false;
     }
    [Description("Foo")]
    [Category("Appearance")]
    public bool GetEnableXPTheme(Form f)
     {
        // A form that was never set falls back to enabled, which starts true, so it reports the
        // theme as on even though no Load handler was attached for it.
        return formStates.ContainsKey(f) ? (bool)formStates[f] : enabled;
     }
     /// <summary>
     /// The handler delegate is created once and reused, so the -= here removes the same delegate
     /// that an earlier += added.
     /// </summary>
     public void SetEnableXPTheme(Form f, bool value)
     {
        formStates[f] = value;
        if (handler == null)
           handler = new EventHandler(FormLoad);
        if (!value)
           f.Load -= handler;
        else
           f.Load += handler;
     }


     private EventHandler handler;
     private bool enabled = true;
     private System.Collections.Hashtable formStates = new System.Collections.Hashtable();

    /// <summary>
    /// Being static, it needs no provider instance; senders that are not forms are ignored.
    /// </summary>
    public static void FormLoad(object o, EventArgs args)
    {
      Form f = o as Form;
      if (f == null)
        return;
      WindowXPThemeHelper.FormLoad(f);
    }

  }


  /// <summary>
  /// Walks a control tree depth-first, raising RecursedControlEvent for each descendant after its
  /// own children, never for the root, and skipping an ignored control together with its whole
  /// subtree.
  /// </summary>
  public class DlgControlRecurser {
    public delegate void RecursedControlHandler(Control control, object payload);
    public event RecursedControlHandler RecursedControlEvent;

    System.Windows.Forms.Control control;
    System.Collections.Hashtable ignoredControls;

    public DlgControlRecurser(System.Windows.Forms.Control control) {
      this.control = control;
      this.ignoredControls = new System.Collections.Hashtable();
    } // DlgControlRecurser

    public void Recurse() {
      Recurse(null);
    } // Recurse

    public void Recurse(object payload) {
      RecurseControl(control, payload);
    } // Recurse

    /// <summary>
    /// The temporary handler sets Enabled from the payload; any other subscribers also receive the
    /// same bool payload during this walk.
    /// </summary>
    public void RecurseAndSetEnabled(bool enabled) {
      RecursedControlHandler enableRecursedHandler =
        new RecursedControlHandler(Enable_RecursedControlEvent);
      RecursedControlEvent += enableRecursedHandler;
      RecurseControl(control, enabled);
      RecursedControlEvent -= enableRecursedHandler;
    } // RecurseAndSetEnabled

    void Enable_RecursedControlEvent(Control control, object payload) {
      control.Enabled = (bool) payload;
    } // Enable_RecursedControlEvent

    public void AddIgnoredControl(System.Windows.Forms.Control c) {
      this.ignoredControls[c] = 1;
    } // AddIgnoredControl

    /// <summary>
    /// A subscriber must exist before recursing, because the event is raised without a null check
    /// whenever the tree has any non-root control.
    /// </summary>
    void RecurseControl(System.Windows.Forms.Control control, object payload) {
      if (ignoredControls.ContainsKey(control))
        return;

      foreach(Control c in control.Controls)
        RecurseControl(c, payload);

      // Don't fire an event for the root control
      if (control == this.control)
        return;

      // Fire the event
      RecursedControlEvent(control, payload);
    }
  } // DlgControlRecurser

  public class WindowXPThemeHelper
    {
    #region WindowXPThemeHelper()
        public WindowXPThemeHelper()
        {
        }
#endregion
        #region void FormLoad(Form form)
        public static void FormLoad(Form form)
        {
            // Example: version 5.1 passes the first test, while 6.0 fails it because its minor is
            // 0 and passes the second test instead.
            if ((Environment.OSVersion.Version.Major >= 5
                    && Environment.OSVersion.Version.Minor >= 1)
                    || Environment.OSVersion.Version.Major >= 6)
            {

                DlgControlRecurser recurser = new DlgControlRecurser(form);
                recurser.RecursedControlEvent += new DlgControlRecurser.RecursedControlHandler(recurser_RecursedControlEvent);
                recurser.Recurse();
            }
        }
        #endregion
        #region void recurser_RecursedControlEvent(Control control, object payload)
        static void recurser_RecursedControlEvent(Control control, object payload)
        {
            string tag = control.Tag as string;
            if (tag != null && tag == "NoXpTheme")
                return;

            // Only controls whose immediate base type is ButtonBase match, so Button itself is
            // restyled but a class derived from Button is not; the GroupBox test likewise matches
            // only that exact type.
            if (control.GetType().BaseType == typeof(ButtonBase))
            {
                ((ButtonBase)control).FlatStyle = FlatStyle.System;
            }
            if (control.GetType() == typeof(GroupBox))
            {
                ((GroupBox)control).FlatStyle = FlatStyle.System;
            }
        }
    #endregion
  }

}
