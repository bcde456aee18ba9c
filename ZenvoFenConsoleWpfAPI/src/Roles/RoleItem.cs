/*
 * One entry of the role list: the console mode and, for a virtual input, the input's id and name.
 * SetTexts builds the shown text from the translated role name and appends the input's name only
 * for virtual inputs. For example, an input named X shows the text for ROLE_NAME_VIRTUAL_INPUT,
 * then a space, then X.
 */
using System;

namespace ZenvoFenConsoleWpfAPI.Roles
{
    using CommonUtils;
    using ZenvoFenConsoleWpfAPI.Main;
    using Wrapper;

    /// <summary>
    /// One role in the role chooser's list.
    /// </summary>
    public class RoleItem : DbWpfCollectionItem
    {
        public ConsoleMode ItemMode { get; private set; }
        public decimal VirtInputId { get; private set; }
        public string VirtInputName { get; private set; }

        public RoleItem(DbWpfCommonSource source, ConsoleMode mode, decimal virtInputId, string virtInputName)
            : base(source, "", mode, null)
        {
            ItemMode = mode;
            VirtInputId = virtInputId;
            VirtInputName = virtInputName;
            SetTexts();
        }

        public void SetTexts()
        {
            // The translation key is "ROLE_NAME_" followed by the enum member's name, so each mode
            // needs a matching text entry.
            Text = National.GetText("ROLE_NAME_" + ItemMode.ToString()) + (ItemMode == ConsoleMode.VIRTUAL_INPUT ? " " + VirtInputName : "");
        }
    }
}
