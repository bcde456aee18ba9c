/*
 * Keeps, per view key, sets of context links chosen by a case value (par) plus a default set, and
 * applies the chosen set to the shared context menu container and to registered tool strip item
 * collections. SwitchLinks looks the set up through GetLinks, rebuilds tool strip items through
 * UpdateToolStripItems, then Switch adds or removes menu links by their condition delegates and
 * records each result in m_ActConditions. Later calls compare those results through
 * AreConditionsSame to decide whether a rebuild is needed. Generated tool strip items share one
 * Click handler that finds each item's delegate in m_ToolStripDelegates, and ClearLinks drops all
 * state kept for a view.
 */
namespace CommonUtils.ContextLinks {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    public class ContextLinksSwitch : StaticLinksSwitch {

        /// <summary>
        /// Per view, the link collection registered for each case value.
        /// </summary>
        private Dictionary<Object, Dictionary<Object, ContextLinksCollection>> m_Cases;
        /// <summary>
        /// Per view, the case value last applied by SwitchLinks; null means the default set was
        /// applied.
        /// </summary>
        private Dictionary<Object, Object> m_ActSwitch;
        /// <summary>
        /// Per view, one entry per link of the last applied collection, in link order: the
        /// condition result, or null for a link without a condition delegate.
        /// </summary>
        private Dictionary<Object, List<Boolean?>> m_ActConditions;
        private Dictionary<Object, ContextLinksCollection> m_Defaults;

        /// <summary>
        /// One target tool strip item collection with the case links it is filled from, keyed by
        /// case value.
        /// </summary>
        private class ToolStripLinkItemDef {
            public ToolStripItemCollection m_ToolStripItemCollection;
            public Dictionary<Object, ContextLinksCollection> m_ToolStripLinks;
            public ToolStripLinkItemDef(ToolStripItemCollection toolStripItemCollection, Dictionary<Object, ContextLinksCollection> toolStripLinks) {
                m_ToolStripItemCollection = toolStripItemCollection;
                m_ToolStripLinks = toolStripLinks;
            }
        }

        /// <summary>
        /// One target tool strip item collection with the single default link collection it is
        /// filled from.
        /// </summary>
        private class ToolStripDefaultLinkItemDef {
            public ToolStripItemCollection m_ToolStripItemCollection;
            public ContextLinksCollection m_ToolStripLinks;
            public ToolStripDefaultLinkItemDef(ToolStripItemCollection toolStripItemCollection, ContextLinksCollection toolStripLinks) {
                m_ToolStripItemCollection = toolStripItemCollection;
                m_ToolStripLinks = toolStripLinks;
            }
        }
        /// <summary>
        /// Pairs a generated menu item with its LinkDef so UpdateToolStripItemTexts can refresh the
        /// item text.
        /// </summary>
        private class ToolStripLinkItem {
            public ToolStripMenuItem m_ToolStripMenuItem;
            public LinkDef m_LinkDef;
            public ToolStripLinkItem(ToolStripMenuItem item, LinkDef link) {
                m_ToolStripMenuItem = item;
                m_LinkDef = link;
            }
        }
        private Dictionary<Object, List<ToolStripDefaultLinkItemDef>> m_DefaultToolStripLinks;
        private Dictionary<Object, List<ToolStripLinkItemDef>> m_ToolStripLinks;
        /// <summary>
        /// Per view, the click delegate of each generated menu item; tool_Click searches all views
        /// for the clicked item.
        /// </summary>
        private Dictionary<Object, Dictionary<ToolStripMenuItem, LinkVoidDelegate>> m_ToolStripDelegates;
        /// <summary>
        /// Per view, the menu items built by the last UpdateToolStripItems call.
        /// </summary>
        private Dictionary<Object, List<ToolStripLinkItem>> m_ActToolStripMenuItems;
        private List<Link> m_StaticLinks;

        public ContextLinksSwitch(ContextLinksContainer contextLinksContainer) : base(contextLinksContainer) {

            m_Cases = new Dictionary<Object, Dictionary<Object, ContextLinksCollection>>();
            m_ToolStripLinks = new Dictionary<Object, List<ToolStripLinkItemDef>>();
            m_DefaultToolStripLinks = new Dictionary<Object, List<ToolStripDefaultLinkItemDef>>();
            m_ToolStripDelegates = new Dictionary<Object, Dictionary<ToolStripMenuItem, LinkVoidDelegate>>();
            m_ActToolStripMenuItems = new Dictionary<Object, List<ToolStripLinkItem>>();
            m_StaticLinks = new List<Link>();
            m_Defaults = new Dictionary<object, ContextLinksCollection>();

            m_ActSwitch = new Dictionary<object, object>();
            m_ActConditions = new Dictionary<object, List<bool?>>();
        }

        /// <summary>
        /// Dictionary.Add throws on a null par or on a par already registered for this view; null
        /// cases cannot be reached anyway, because GetLinks sends a null par to the defaults.
        /// </summary>
        public void AddSwitch(Object view, Object par, ContextLinksCollection links) {
            if (!m_Cases.ContainsKey(view)) {
                Dictionary<Object, ContextLinksCollection> cases = new Dictionary<object, ContextLinksCollection>();
                m_Cases.Add(view, cases);
            }
            m_Cases[view].Add(par, links);
        }

        /// <summary>
        /// A second call for the same view replaces the earlier default collection.
        /// </summary>
        public void AddDefault(Object view, ContextLinksCollection links) {
            if (m_Defaults.ContainsKey(view)) {
                m_Defaults[view] = links;
            } else {
                m_Defaults.Add(view, links);
            }
        }

        /// <summary>
        /// Calls that pass the same collection instance for a view are merged into one entry, so
        /// UpdateToolStripItems clears and fills that collection once; a par repeated for the same
        /// collection makes Dictionary.Add throw.
        /// </summary>
        public void AddSwitch(Object view, ToolStripItemCollection toolStripItemCollection, CaseDef[] cases) {

            Utils.CheckNullParameters(
                new Utils.ParamDef("toolStripItemCollection", toolStripItemCollection),
                new Utils.ParamDef("cases", cases)
            );

            List<ToolStripLinkItemDef> toolStripLinkItemDef = null;
            if (!m_ToolStripLinks.TryGetValue(view, out toolStripLinkItemDef)) {
                toolStripLinkItemDef = new List<ToolStripLinkItemDef>();
                m_ToolStripLinks.Add(view, toolStripLinkItemDef);
            }

            foreach (ToolStripLinkItemDef def in toolStripLinkItemDef) {
                if (def.m_ToolStripItemCollection == toolStripItemCollection) {
                    // item collection already exists in the list
                    // add all the item links into this same collection
                    foreach (CaseDef caseDef in cases) {
                        def.m_ToolStripLinks.Add(caseDef.m_Par, caseDef.m_Links);
                    }
                    return;
                }
            }

            // item collection doesn't exist in the list
            // add the collection (with the case link collections) to the list as a new item
            Dictionary<Object, ContextLinksCollection> itemLinks = new Dictionary<object, ContextLinksCollection>();
            foreach (CaseDef caseDef in cases) {
                itemLinks.Add(caseDef.m_Par, caseDef.m_Links);
            }
            toolStripLinkItemDef.Add(new ToolStripLinkItemDef(toolStripItemCollection, itemLinks));
        }

        /// <summary>
        /// Unlike the case overload, each call appends a new entry, even for a collection already
        /// registered.
        /// </summary>
        public void AddDefault(Object view, ToolStripItemCollection toolStripItemCollection, ContextLinksCollection links) {

            Utils.CheckNullParameters(
                new Utils.ParamDef("toolStripItemCollection", toolStripItemCollection),
                new Utils.ParamDef("links", links)
            );

            List<ToolStripDefaultLinkItemDef> toolStripDefaultLinkItemDef = null;
            if (!m_DefaultToolStripLinks.TryGetValue(view, out toolStripDefaultLinkItemDef)) {
                toolStripDefaultLinkItemDef = new List<ToolStripDefaultLinkItemDef>();
                m_DefaultToolStripLinks.Add(view, toolStripDefaultLinkItemDef);
            }
            toolStripDefaultLinkItemDef.Add(new ToolStripDefaultLinkItemDef(toolStripItemCollection, links));
        }

        /// <summary>
        /// Forgets the applied case and recorded conditions, so the next SwitchLinks treats the
        /// view as not yet switched.
        /// </summary>
        private void ClearAct(Object view) {
            if (m_ActConditions.ContainsKey(view)) {
                m_ActConditions.Remove(view);
            }
            if (m_ActSwitch.ContainsKey(view)) {
                m_ActSwitch.Remove(view);
            }
        }

        /// <summary>
        /// The view's static links get ClearLink here; base.ClearLinks then finds the same list,
        /// calls ClearStaticLink on each link and drops the list.
        /// </summary>
        public override void ClearLinks(Object view) {

            // set links property for static links not to show context menu
            List<Link> staticLinks = GetLinks(view);
            if (staticLinks != null) {
                foreach(Link link in staticLinks) {
                    this.m_ContextMenu.ClearLink(link);
                }
            }

            if (m_Cases.ContainsKey(view)) {
                m_Cases.Remove(view);
            }
            ClearAct(view);


            if (m_ToolStripLinks.ContainsKey(view)) {
                m_ToolStripLinks.Remove(view);
            }

            if (m_DefaultToolStripLinks.ContainsKey(view)) {
                m_DefaultToolStripLinks.Remove(view);
            }

            if (m_Defaults.ContainsKey(view)) {
                m_Defaults.Remove(view);
            }

            if (m_ToolStripDelegates.ContainsKey(view)) {
                m_ToolStripDelegates.Remove(view);
            }

            if (m_ActToolStripMenuItems.ContainsKey(view)) {
                m_ActToolStripMenuItems.Remove(view);
            }

            base.ClearLinks(view);
        }

        /// <summary>
        /// Returns null when nothing matches, whether the view, the case, or a default is missing.
        /// </summary>
        public ContextLinksCollection GetLinks(Object view, Object par) {
            ContextLinksCollection links = null;
            if (par == null) {
                // get default links
                m_Defaults.TryGetValue(view, out links);
            } else {
                // get case links
                Dictionary<Object, ContextLinksCollection> cases = null;
                m_Cases.TryGetValue(view, out cases);
                if (cases != null) {
                    cases.TryGetValue(par, out links);
                }
            }
            return links;
        }

        /// <summary>
        /// Rebuilds every tool strip item collection registered for the view from scratch: each
        /// collection is cleared and refilled with new menu items.
        /// </summary>
        public void UpdateToolStripItems(Object view, Object par) {

            if (m_ActToolStripMenuItems.ContainsKey(view)) {
                m_ActToolStripMenuItems.Remove(view);
            }
            List<ToolStripLinkItem> actToolStripLinkItems = new List<ToolStripLinkItem>();
            // Replaced, not appended to, so only items from this call get their texts refreshed.
            m_ActToolStripMenuItems.Add(view, actToolStripLinkItems);


            // The view's delegate map is kept and added to; each new menu item is a new key.
            Dictionary<ToolStripMenuItem, LinkVoidDelegate> toolStripDelegates = null;
            if (!m_ToolStripDelegates.TryGetValue(view, out toolStripDelegates)) {
                toolStripDelegates = new Dictionary<ToolStripMenuItem, LinkVoidDelegate>();
                m_ToolStripDelegates.Add(view, toolStripDelegates);
            }

            if (par == null) {
                List<ToolStripDefaultLinkItemDef> toolStripDefaultLinkItemDef = null;
                m_DefaultToolStripLinks.TryGetValue(view, out toolStripDefaultLinkItemDef);
                if (toolStripDefaultLinkItemDef == null) {
                    return;
                }

                // Default links are added without consulting their condition delegates.
                foreach (ToolStripDefaultLinkItemDef def in toolStripDefaultLinkItemDef) {
                    def.m_ToolStripItemCollection.Clear();
                    for (int idx = 0; idx < def.m_ToolStripLinks.Count; idx++) {
                        ToolStripMenuItem item = Link2ToolStripMenuItemConverter.Convert(def.m_ToolStripLinks[idx]);
                        item.Click += new EventHandler(tool_Click);
                        def.m_ToolStripItemCollection.Add(item);
                        toolStripDelegates.Add(item, def.m_ToolStripLinks[idx].m_ClickDelegate);
                        actToolStripLinkItems.Add(new ToolStripLinkItem(item, def.m_ToolStripLinks[idx]));
                    }
                }
            } else {
                List<ToolStripLinkItemDef> toolStripLinkItemDef = null;
                m_ToolStripLinks.TryGetValue(view, out toolStripLinkItemDef);
                if (toolStripLinkItemDef == null) {
                    return;
                }

                foreach (ToolStripLinkItemDef def in toolStripLinkItemDef) {
                    // The collection is cleared even when par has no links registered for it,
                    // which leaves it empty.
                    def.m_ToolStripItemCollection.Clear();
                    ContextLinksCollection links = null;
                    def.m_ToolStripLinks.TryGetValue(par, out links);



                    if (links != null) {
                        for (int idx = 0; idx < links.Count; idx++) {
                            LinkDef linkDef = links[idx];
                            // A link whose condition returns false gets no menu item for this par.
                            if (linkDef != null && linkDef.m_ConditionDel != null) {
                                bool condition = linkDef.m_ConditionDel();
                                if (!condition) {
                                    continue;
                                }
                            }
                            ToolStripMenuItem item = Link2ToolStripMenuItemConverter.Convert(links[idx]);
                            item.Click += new EventHandler(tool_Click);
                            def.m_ToolStripItemCollection.Add(item);
                            toolStripDelegates.Add(item, links[idx].m_ClickDelegate);
                            actToolStripLinkItems.Add(new ToolStripLinkItem(item, links[idx]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each active item's text from its LinkDef.Print(), e.g. after values the text
        /// depends on have changed.
        /// </summary>
        public void UpdateToolStripItemTexts(Object view) {
            List<ToolStripLinkItem> actToolStripLinkItems = new List<ToolStripLinkItem>();
            // TryGetValue overwrites the new list, with null when the view has no active items,
            // hence the null check.
            m_ActToolStripMenuItems.TryGetValue(view, out actToolStripLinkItems);

            if (actToolStripLinkItems != null) {
                foreach(ToolStripLinkItem item in actToolStripLinkItems) {
                    item.m_ToolStripMenuItem.Text = item.m_LinkDef.Print();
                }
            }
        }

        /// <summary>
        /// True while the dictionary still holds the counted number of entries.
        /// </summary>
        private bool DictIntegrityCheck<T1, T2>(Dictionary<T1, T2> dict, int storedCount) {
            return storedCount == dict.Count;
        }

        /// <summary>
        /// Shared Click handler of all generated menu items: invokes the click delegate mapped to
        /// the item in each view's delegate map.
        /// </summary>
        private void tool_Click(object sender, EventArgs e) {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null) {
                LinkVoidDelegate linkDel = null;

                Dictionary<object, Dictionary<ToolStripMenuItem, LinkVoidDelegate>>.ValueCollection valueColl = m_ToolStripDelegates.Values;

                // check to protect from actions of handlers
                int valueCountOnStart = m_ToolStripDelegates.Values.Count;

                for (Dictionary<object, Dictionary<ToolStripMenuItem, LinkVoidDelegate>>.ValueCollection.Enumerator e1 = valueColl.GetEnumerator(); DictIntegrityCheck(m_ToolStripDelegates, valueCountOnStart) && e1.MoveNext(); ) {
                    Dictionary<ToolStripMenuItem, LinkVoidDelegate> dict = e1.Current;

                    if (dict.TryGetValue(item, out linkDel) && linkDel != null) {
                        linkDel();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null both for an unknown view and when the default set is active.
        /// </summary>
        public Object GetActiveLinksPar(Object view) {
            Object par = null;
            m_ActSwitch.TryGetValue(view, out par);
            return par;
        }

        /// <summary>
        /// par null selects the default collection. Nothing changes when no collection matches, and
        /// the applied case then stays as it was.
        /// </summary>
        public void SwitchLinks(Object view, Object par) {
            ContextLinksCollection links = GetLinks(view, par);
            Object actPar = null;

            if (!m_ActSwitch.TryGetValue(view, out actPar)) {
                // A view seen for the first time is recorded with a null case, so actPar stays
                // null.
                m_ActSwitch.Add(view, null);
            }

            if (links != null) {
                // Rebuild when the case changed (object reference comparison, so two separately
                // boxed equal values count as different), whenever the default is requested, or
                // when the same case's conditions now evaluate differently. Example: a link's
                // condition gave true when applied and now gives false, so AreConditionsSame
                // returns false and the link is removed.
                if ((actPar != par) ||
                    (par == null && actPar == null) ||
                    ((actPar == par) && !AreConditionsSame(view, links))) {
                    UpdateToolStripItems(view, par);
                    // The whole shared context menu is cleared before the chosen links are added
                    // back.
                    m_ContextMenu.Clear();
                    ClearAct(view);
                    Switch(view, links);
                }

                m_ActSwitch[view] = par;
            }
        }

        /// <summary>
        /// Reapplies the active case unconditionally and re-evaluates all conditions; does nothing
        /// while the default or no case is active.
        /// </summary>
        public void SwitchLinks(Object view) {
            Object par = null;
            m_ActSwitch.TryGetValue(view, out par);

            if (par != null) {
                UpdateToolStripItems(view, par);
                ContextLinksCollection links = GetLinks(view, par);
                m_ContextMenu.Clear();
                ClearAct(view);
                // Drops the view's recorded links so only links added by Switch below are kept.
                Clear(view);
                Switch(view, links);
                m_ActSwitch[view] = par;
            }
        }


        /// <summary>
        /// Adds a link only when the container has none with the same text and click delegate, and
        /// removes such a link when its condition is false; only links created here are recorded
        /// for the view through Add.
        /// </summary>
        private void Switch(Object view, ContextLinksCollection links) {
            for (int idx = 0; idx < links.Count; idx++) {
                LinkDef linkDef = links.m_Links[idx];
                Link link = null;

                List<bool?> conditionCollection = null;
                if (!m_ActConditions.ContainsKey(view)) {
                    conditionCollection = new List<bool?>();
                    m_ActConditions.Add(view, conditionCollection);
                }
                else {
                    conditionCollection = m_ActConditions[view];
                }


                if (linkDef.m_ConditionDel != null) {
                    bool condition = linkDef.m_ConditionDel();
                    // Recorded at the link's index, for AreConditionsSame to compare against.
                    conditionCollection.Add(condition);

                    if (condition) {
                        // check if there is already a link with equal text in the context menu, do not add one more
                        if (!m_ContextMenu.Contains(linkDef.m_Text, linkDef.m_ClickDelegate)) {
                            link = m_ContextMenu.Add(linkDef);
                        }
                    } else {
                        // check if there is already a link with equal text in the context menu, remove it
                        if (m_ContextMenu.Contains(linkDef.m_Text, linkDef.m_ClickDelegate)) {
                            m_ContextMenu.Remove(linkDef.m_Text, linkDef.m_ClickDelegate);
                        }
                    }
                }
                else {
                    // check if there is already a link with equal text in the context menu, do not add one more
                    if (!m_ContextMenu.Contains(linkDef.m_Text, linkDef.m_ClickDelegate)) {
                        link = m_ContextMenu.Add(linkDef);
                    }
                    conditionCollection.Add(null);
                }

                if (link != null) {
                    Add(view, link);
                }
            }
        }

        /// <summary>
        /// True when nothing was recorded for the view. Otherwise compares each link's condition,
        /// re-evaluated now, with the recorded entry at the same index; a link without a condition
        /// must have a null entry.
        /// </summary>
        private bool AreConditionsSame(Object view, ContextLinksCollection links) {
            List<bool?> conditionCollection = null; 
            if (m_ActConditions.ContainsKey(view)) {
                conditionCollection = m_ActConditions[view];
            }
            else {
                return true;
            }

            for (int idx = 0; idx < links.m_Links.Count; idx++) {
                LinkDef linkDef = links.m_Links[idx];
                if (linkDef.m_ConditionDel != null) {
                    bool condition = linkDef.m_ConditionDel();
                    if (condition != conditionCollection[idx]) {
                        return false;
                    }
                }
                else {
                    if (conditionCollection[idx] != null) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Passes through to the shared container.
        /// </summary>
        public void UpdateTexts() {
            m_ContextMenu.UpdateTexts();
        }

        public void SetLinks(ContextLinksCollection links) {
            m_ContextMenu.Set(links);
        }
    }

    /// <summary>
    /// One case of the tool strip overload of AddSwitch: a case value and its link collection.
    /// </summary>
    public class CaseDef {
        public Object m_Par;
        public ContextLinksCollection m_Links;
        public CaseDef(Object par, ContextLinksCollection links) {
            m_Par = par;
            m_Links = links;
        }
    }
}
