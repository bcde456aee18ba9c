/*
 * Applies National texts to a WPF logical tree: a window's title, string headers, the string
 * content of content controls and TextBlock texts. The first text seen for each element is kept as
 * its key in weak tables, so later passes after a language switch translate from that key. A text
 * without an entry stays as it is. FeedComboBox lists the languages loaded by National for a
 * language chooser.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace CommonUtils
{
    /// <summary>
    /// National texts for WPF element trees; an element's first text is its key (as National.SetTexts).
    /// </summary>
    public static class WpfNational
    {
        private static ConditionalWeakTable<object, string> m_Keys = new ConditionalWeakTable<object, string>();
        /// <summary>
        /// A separate table for HeaderedContentControl headers. Such a control is also a
        /// ContentControl and may have a string header and string content, and each of them needs
        /// its own key.
        /// </summary>
        private static ConditionalWeakTable<object, string> m_HeaderKeys = new ConditionalWeakTable<object, string>();

        private static string Translate(ConditionalWeakTable<object, string> keys, object owner, string text)
        {
            string key;
            if (!keys.TryGetValue(owner, out key))
            {
                key = text;
                keys.Add(owner, key);
            }
            // When the key has no entry, the current text is returned, not the key.
            return National.TextExists(key) ? National.GetText(key) : text;
        }

        public static void SetTexts(DependencyObject element)
        {
            if (element == null) return;
            if (element is Window)
                ((Window)element).Title = Translate(m_Keys, element, ((Window)element).Title);
            // HeaderedItemsControl headers, such as a MenuItem's, share m_Keys. These controls are
            // not ContentControls, so no content competes for the same key.
            if (element is HeaderedItemsControl && ((HeaderedItemsControl)element).Header is string)
                ((HeaderedItemsControl)element).Header = Translate(m_Keys, element, (string)((HeaderedItemsControl)element).Header);
            else if (element is HeaderedContentControl && ((HeaderedContentControl)element).Header is string)
                ((HeaderedContentControl)element).Header = Translate(m_HeaderKeys, element, (string)((HeaderedContentControl)element).Header);
            // A Window's Content is its root element, and its Title already uses m_Keys, so
            // windows are skipped here.
            if (element is ContentControl && !(element is Window) && ((ContentControl)element).Content is string)
                ((ContentControl)element).Content = Translate(m_Keys, element, (string)((ContentControl)element).Content);
            if (element is TextBlock)
                ((TextBlock)element).Text = Translate(m_Keys, element, ((TextBlock)element).Text);
            // Logical children that are not DependencyObjects, such as plain strings, are not
            // visited.
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject)
                    SetTexts((DependencyObject)child);
            }
        }

        /// <summary>
        /// Fills a combo box with the loaded languages; each item's Tag is its NationalItem.
        /// </summary>
        public static void FeedComboBox(ItemCollection items, bool showIds)
        {
            items.Clear();
            foreach (NationalItem item in National.m_Languages)
            {
                ComboBoxItem cbItem = new ComboBoxItem();
                cbItem.Content = showIds ? item.Id : item.Name;
                cbItem.Tag = item;
                items.Add(cbItem);
            }
        }
    }
}
