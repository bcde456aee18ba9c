/*
 * Re-raises profile information from an attached CtiHookProfile through the proxy's own
 * OnProfileInfo event. Attach and Detach add and remove the same forwarding handler on a given
 * hook, so subscribers of the proxy never touch the hook directly.
 */
namespace Wrapper
{
    /// <summary>
    /// Proxy manager object for CtiHookProfile with access to extra features
    /// </summary>
    public class CtiHookProfileProxy : CtiHookProxy<CtiHookProfile>
    {
        public event CtiProfileInfoHandler OnProfileInfo;

        public CtiHookProfileProxy()
            : base(CtiObjectType.Profile, -1, null)
        {
        }

        public CtiHookProfileProxy(CtiHelper helper)
            : base(CtiObjectType.Profile, -1, helper)
        {
        }

        protected override void Attach(CtiHookProfile hook)
        {
            hook.OnProfileInfo += DispatchProfileInfo;
        }

        protected override void Detach(CtiHookProfile hook)
        {
            // Removing the same method group undoes the subscription made in Attach, so a detached
            // hook no longer reaches this proxy's subscribers.
            hook.OnProfileInfo -= DispatchProfileInfo;
        }

        private void DispatchProfileInfo(int userId, string presenceText,
                CtiProfileInfo profile)
        {
            // With no subscribers the event is null, and invoking it would throw, so dispatch is
            // skipped.
            if (OnProfileInfo != null)
            {
                OnProfileInfo(userId, presenceText, profile);
            }
        }
    }
}
