/*
 * Internal companion to IDbCommonView, usable only inside this assembly, exposing reload flag,
 * parent view, update bracketing, loading and disposal hooks.
 */
using System.Data.SqlClient;
using System.Windows.Forms.Design;
using System.Windows.Media.Animation;
using CommonUtils;

namespace Wrapper
{
    internal interface IDbCommonViewInternal
    {
        bool NeedReload { get; set; }
        IDbCommonView ParentView { get; set; }

        void BeginUpdate();
        void EndUpdate();
        void NeededParLoaded();
        void DisposeView();
    }
}
