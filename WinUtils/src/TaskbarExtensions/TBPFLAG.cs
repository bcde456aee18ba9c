using System;

namespace WinUtils.TaskbarExtensions
{
    // Used to control the states of the progress. Set with SetProgressState. 
    public enum TBPFLAG
    {
        /// <summary>
        /// These numbers are passed unchanged to the native taskbar interface, so renumbering a
        /// member would change the state shown on the button.
        /// </summary>
        TBPF_NOPROGRESS = 0, // No progress is displayed; the progress indicator is not displayed in the taskbar button. There are currently no known uses for this flag. Use the TBPF_INDETERMINATE flag to indicate activity without specific progress information. To clear the progress status, use the ITaskbarList3::SetProgressValue method, setting ullCompleted to zero. 
        TBPF_INDETERMINATE = 0x1, // The progress is indeterminate (marquee). Replaces the TBM_SETMARQUEE window message. Requires a manifest specifying Common Controls 6.0 or later to be visually distinguished from TBPF_NOPROGRESS. Progress value is ignored. 
        TBPF_NORMAL = 0x2, // Normal progress is displayed. 
        TBPF_ERROR = 0x4, // An error occurred (for example, a file copy or download). The error is unrecoverable, and the user must take action. The progress indicator turns red to show that an error has occurred. This flag is a request for the progress indicator to be displayed differently to indicate an error; it does not cause the progress bar to indicate the state of any error condition. 
        TBPF_PAUSED = 0x8, // A progress indicator has been paused, typically by user action. The progress indicator turns yellow to show that progress is currently stopped because of a user action. This flag is a request for the progress indicator to be displayed differently to indicate a paused state; it does not cause the progress bar to respond in any way to user input. 
    }
}
