/*
 * Re-raises DTMF notifications from an attached CtiHookService through the proxy's OnDtmf event,
 * passing the service info and digit string unchanged.
 */
namespace Wrapper
{
    /// <summary>
    /// Proxy manager object for CtiHookService with access to extra features
    /// </summary>
    public class CtiHookServiceProxy : CtiHookProxy<CtiHookService>
    {
        public event CtiDtmfInfoHandler OnDtmf;

        public CtiHookServiceProxy()
            : base(CtiObjectType.Service, -1, null)
        {
        }

        public CtiHookServiceProxy(CtiHelper helper)
            : base(CtiObjectType.Service, -1, helper)
        {
        }

        protected override void Attach(CtiHookService hook)
        {
            hook.OnDtmf += DispatchDtmf;
        }

        protected override void Detach(CtiHookService hook)
        {
            // Mirrors Attach so the hook stops calling into this proxy once detached.
            hook.OnDtmf -= DispatchDtmf;
        }

        private void DispatchDtmf(CtiServiceInfo svcInfo, string dtmf)
        {
            // Skips dispatch when nobody subscribed, since invoking a null event would throw.
            if (OnDtmf != null)
            {
                OnDtmf(svcInfo, dtmf);
            }
        }
    }
}
