/*
 * Records, per key, the links added to a shared ContextLinksContainer so they can later be cleared
 * from it key by key. Links come either from a LinkDef, which the container turns into a static
 * link, or as Link objects already made. ClearLinks tells the container to clear each recorded
 * link, then forgets the key; derived switches add their own per-key state on top.
 */
namespace CommonUtils.ContextLinks {
    using System;
    using System.Collections.Generic;

    public class StaticLinksSwitch {
        public Dictionary<Object, List<Link>> m_Links;
        protected ContextLinksContainer m_ContextMenu;

        public StaticLinksSwitch(ContextLinksContainer contextLinksContainer) {
            m_Links = new Dictionary<Object, List<Link>>();
            m_ContextMenu = contextLinksContainer;
        }

        public void Add(Object idx, LinkDef linkDef) {
            Link link = m_ContextMenu.AddStaticLink(linkDef);
            Add(idx, link);
        }

        /// <summary>
        /// Also handles a key stored with a null list by putting a new list in its place.
        /// </summary>
        public void Add(object idx, Link link) {
            List<Link> links = null;
            if (m_Links.TryGetValue(idx, out links)) {
                if (links == null) {
                    links = new List<Link>();
                    m_Links[idx] = links;
                }
            }
            else {
                links = new List<Link>();
                m_Links.Add(idx, links);
            }
            links.Add(link);
        }

        /// <summary>
        /// Returns null for a key with no recorded links.
        /// </summary>
        public List<Link> this[Object idx] {
            get {
                return GetLinks(idx);
            }
        }

        protected List<Link> GetLinks(Object idx) {
            List<Link> links = null;
            m_Links.TryGetValue(idx, out links);

            return links;
        }

        public virtual void ClearLinks(Object view) {

            List<Link> links = GetLinks(view);
            if (links != null) {
                foreach (Link link in links) {
                    this.m_ContextMenu.ClearStaticLink(link);
                }
            }

            Clear(view);
        }


        /// <summary>
        /// The list is emptied before removal, so holders of the same list instance see it empty.
        /// </summary>
        protected void Clear(Object idx) {
            if (m_Links.ContainsKey(idx)) {
                m_Links[idx].Clear();
                m_Links.Remove(idx);
            }
        }

        /// <summary>
        /// Forgets all recorded links without telling the container.
        /// </summary>
        protected void ClearAll() {
            m_Links = new Dictionary<Object, List<Link>>();
        }
    }
}
