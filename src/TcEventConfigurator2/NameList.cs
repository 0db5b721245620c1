using System;
using System.Collections;
using System.Linq;
using Privalix.TwinCAT.VS.Editors.EventConfigurationEditor;

namespace TcEventConfigurator2
{
    /// <summary>
    /// An untyped list whose items must all be NameRow; a different item type makes the casts below
    /// throw.
    /// </summary>
    public class NameList : System.Collections.ArrayList
    {
        // ++++ class data:
        //
        public int SourceId;
        public int EventId;
        public string DokName;
        //

        // ++++ class functionality:
        //
        public int IndexOfLangId(int LangId)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Only the first row with the language ID is returned, although countLangIds
                // allows for repeats.
                NameRow aRow = (NameRow)this[i];
                if (aRow.LangId == LangId)
                    return i;
            }
            return -1;  // not found
        }

        public NameRow getNameRow(int i)
        {
            if (i >= 0 && i < this.Count)
            {
                return (NameRow)this[i];
            }
            // An index out of range gives a blank row with language ID -1 instead of throwing, so
            // loops and lookups can go on.
            return new NameRow("", -1);
        }

        public int countLangIds(int LangId)
        {
            int counter = 0;
            for (int i = 0; i < this.Count; i++)
                if (getNameRow(i).LangId == LangId)
                    counter++;
            return counter;
        }

        public int lastLangId
        {
            get
            {
                // Starts at -1, so an empty list or a list of rows with negative IDs gives -1.
                int lastId = -1;
                for (int i = 0; i < this.Count; i++)
                    if (getNameRow(i).LangId > lastId)
                        lastId = getNameRow(i).LangId;
                return lastId;
            }
        }

        /// <summary>Setter/ Getter of the property <i><b>_changed</b></i> for all rows.
        /// <para><i><b>Getter</b></i></para>
        /// <returns> The function returns true if any row has been changed otherwise false.</returns>
        /// <para><i><b>Setter</b></i></para>
        /// <param name="value">A value true or false for the property for all rows.</param></summary>
        public bool Changed
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                    if (getNameRow(i).Changed)
                        return true;
                return false;
            }
            set
            {
                // Setting the flag writes it to every row; reading it returns true if any one row
                // is set.
                for (int i = 0; i < this.Count; i++)
                    getNameRow(i).Changed = value;
            }
        }

        ///<summary>Setter/ Getter of the property <i><b>_deletet</b></i> for all rows.
        /// <para><i><b>Getter</b></i></para>
        /// <returns> The function returns true if any row has been configured for delete otherwise false.</returns>
        /// <para><i><b>Setter</b></i></para>
        /// <param name="value">A value true or false for the property _deleted for all rows.</param></summary>
        public bool isAnyDeleted
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                    if (getNameRow(i).DeleteIt)
                        return true;
                return false;
            }
            set
            {
                for (int i = 0; i < this.Count; i++)
                    getNameRow(i).DeleteIt = value;
            }
        }
    }
}
