using System;
using System.Text;
using System.Collections.Generic;
namespace CommonUtils.DefsGen
{
    /// <summary>
    /// Contains some general purpose funcionality which is used by DefsGen code generating tools.
    /// </summary>
    public static class DefsGenCommonUtils
    {
        /// <summary>
        /// FieldNameToAccessName converts field path to LBRelationTreeAccessor member name.
        /// Field path is a dot separated list of structure variable names which represents a path to variable of it's size.
        /// all names without indexes has [-1] as indexes. This is needed for random access.
        /// Every converted name is followed by a '.'.
        /// If conversion is failed, this function returns null.
        /// </summary>
        public static string FieldNameToAccessName(string FieldPath)
        {
            // Split all field path names
            string[] Names = FieldPath.Split('.');
            // A trailing '.' follows every name, the last one included. For example, "a.b[2]"
            // becomes "a[-1].b[2].".
            StringBuilder Result = new StringBuilder();

            foreach (String Name in Names)
            {
                // An empty name comes from an empty path, a leading or trailing '.', or "..". Any
                // of these makes the whole conversion fail.
                if (Name.Length == 0)
                    return null;

                // A lone "$" is rejected. "$" followed by at least one more character passes.
                if (Name[0] == '$' && Name.Length < 2)
                    return null;

                // A name that already ends in ']' is copied as it is. Any other name gets "[-1]"
                // added.
                if (Name[Name.Length - 1] != ']')
                {
                    Result.Append(Name);
                    Result.Append("[-1]");
                }
                else
                {
                    Result.Append(Name);
                }

                Result.Append('.');
            }

            return Result.ToString();

        }

        /// <summary>
        /// AccessNameToFieldName converts LBRelationTreeAccessor member name to field path.
        /// Function returns false if conversion cannot be done. Usually this means that MemberName is not in correct format.
        /// </summary>
        public static bool AccessNameToFieldName( string MemberName, out string FieldName, out int FirstIndex, out List<int> NextIndexes )
        {
            // Find '[' in the string which indicates an index
            int Index = -1;
            int IndexEnd = -1;
            int Value;
            bool Failed = false;

            FirstIndex = -1;
            NextIndexes = null;

            // With no '[', the whole name is the field name. FirstIndex stays -1 and NextIndexes
            // stays null.
            Index = MemberName.IndexOf('[');
            if (Index < 0)
            {
                FieldName = MemberName;
                return true;
            }

            FieldName = MemberName.Substring( 0, Index );
            IndexEnd = MemberName.IndexOf( ']', Index );
            // The ']' must be at least two characters after '[', so "[]" fails. A missing ']'
            // makes IndexOf return -1 and also fails.
            if( IndexEnd >= (Index+2) && Int32.TryParse( MemberName.Substring(Index+1, (IndexEnd-Index)-1), out Value ) )
            {
                FirstIndex = Value;
                while (IndexEnd < (MemberName.Length - 1))
                {
                    Index = MemberName.IndexOf('[', IndexEnd);
                    if( Index < 0 )
                    {
                        Failed = true;
                        break;
                    }

                    IndexEnd = MemberName.IndexOf( ']', Index );
                    if (IndexEnd < (Index + 2) || !Int32.TryParse(MemberName.Substring(Index + 1, (IndexEnd - Index) - 1), out Value))
                    {
                        Failed = true;
                        break;
                    }

                    // A -1 index after the first one is dropped, so NextIndexes holds only real
                    // indexes.
                    if (Value != -1)
                    {
                        if (NextIndexes == null)
                            NextIndexes = new List<int>(4);
                        NextIndexes.Add(Value);
                    }
                }

                // Success requires the last ']' to be the final character of the name.
                if (!Failed && IndexEnd == (MemberName.Length - 1))
                {
                    // A leading -1 is replaced by the first real index. For example,
                    // "a[-1][3][-1][5]" gives FirstIndex 3 and NextIndexes [5].
                    if ( FirstIndex == -1 && NextIndexes != null )
                    {
                        FirstIndex = NextIndexes[0];
                        NextIndexes.RemoveAt(0);
                        if (NextIndexes.Count == 0)
                            NextIndexes = null;
                    }
                    return true;
                }
            }

            // On failure every out value is reset, so no partly parsed result reaches the caller.
            NextIndexes = null;
            FieldName = string.Empty;
            FirstIndex = -1;
            return false;
        }
    }
}
