/*
 * Carries a long task's progress to listeners through three events: start stores the maximum and
 * raises evtProgressStart, step raises evtProgress, and complete raises evtProgressComplete with
 * IsProgressComplete set. The stored maximum is repeated in every later event, so start is meant
 * to come first; step or complete before any start reports a maximum of 0.
 */
using System;

namespace MIROLIX.Helpers
{
    public class MIROLIX_Progress_EventArgs : EventArgs
    {
        public MIROLIX_Progress_EventArgs(int nMaxProgress, bool bIsProgressComplete)
        {
            MaxProgress = nMaxProgress;
            IsProgressComplete = bIsProgressComplete;
        }

        public int MaxProgress { get; private set; }
        public bool IsProgressComplete { get; private set; }
    }

    public delegate void ProgressStartEventHandler(object sender, MIROLIX_Progress_EventArgs e);
    public delegate void ProgressMadeEventHandler(object sender, MIROLIX_Progress_EventArgs e);

    /// <summary>
    /// Reports a long task: a start with its maximum, one step per item, then the completion.
    /// </summary>
    public class MIROLIX_ProgressNotifier
    {
        public event ProgressStartEventHandler evtProgressStart;
        public event ProgressMadeEventHandler evtProgress;
        public event ProgressStartEventHandler evtProgressComplete;

        /// <summary>
        /// Set only by start. A later start replaces it, and step and complete copy whatever it
        /// holds into their arguments.
        /// </summary>
        private int m_nMaxProgress = 0;

        public void start(int nMaxProgress)
        {
            m_nMaxProgress = nMaxProgress;
            if (evtProgressStart != null)
            {
                evtProgressStart(this, new MIROLIX_Progress_EventArgs(nMaxProgress, false));
            }
        }

        public void step()
        {
            if (evtProgress != null)
            {
                evtProgress(this, new MIROLIX_Progress_EventArgs(m_nMaxProgress, false));
            }
        }

        public void complete()
        {
            if (evtProgressComplete != null)
            {
                evtProgressComplete(this, new MIROLIX_Progress_EventArgs(m_nMaxProgress, true));
            }
        }
    }
}
