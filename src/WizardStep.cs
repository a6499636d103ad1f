/*
 * Base control for one wizard page: the host reads CanGoBack, CanForward and CanAbort, gives the
 * page its arguments through InputArgs, and listens to events raised when going forward becomes
 * possible or impossible or when the page moves itself on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UpdateServer
{
    public class WizardStep : UserControl
    {
        /// <summary>
        /// Backs CanForward and is changed only through ChangeGoToNext, so the event always follows
        /// a change.
        /// </summary>
        bool canGoForward = true;


        public WizardStep()
        { }


        public virtual bool CanGoBack { get { return true; } }

        public virtual bool CanAbort()
        {
            return true;
        }
        public virtual void Abort() { }
        public virtual bool CanForward { get { return canGoForward; } }

        public event EventHandler OnCanGoToNextChanged;
        public event EventHandler ResultChanged;


        public event EventHandler OnNextStepForced;


        /// <summary>
        /// Pages call this instead of setting the flag so the host is told to refresh its Next
        /// button.
        /// </summary>
        protected void ChangeGoToNext(bool canGo)
        {
            canGoForward = canGo;
            OnCanGoToNextChanged?.Invoke(this, new EventArgs());
        }
        Dictionary<string, string> _result = new Dictionary<string, string>();




        Dictionary<string, string> _inputArgs = new Dictionary<string, string>();
        public virtual void InputArgsChanged()
        {

        }
        public virtual Dictionary<string, string> InputArgs
        {
            get { return _inputArgs; }
            // The hook runs on every assignment, even when the same dictionary is assigned again.
            set { _inputArgs = value; InputArgsChanged(); }
        }
        /// <summary>
        /// Lets a page move the wizard on by itself, for example when its work has finished.
        /// </summary>
        public void ForceNextStep()
        {
            OnNextStepForced?.Invoke(this, new EventArgs());
        }
    }


}
