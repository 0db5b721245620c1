// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// the ordered lists with cursors that hold sources, events, links and the texts per language.

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// A list kept in insertion order, with a few cursors for the GetFirst/GetNext methods. A
    /// cursor holds the index of the item it gave last; removing an item at or before it moves it
    /// back, so the next call still gives the item that followed.
    /// </summary>
    internal class ItemList<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly int[] cursors;

        public ItemList(int cursorCount)
        {
            cursors = new int[cursorCount];
            ResetCursors();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            for (int c = 0; c < cursors.Length; c++)
            {
                if (index <= cursors[c])
                    cursors[c]--;
            }
        }

        public void Clear()
        {
            items.Clear();
            ResetCursors();
        }

        public int FindIndex(Predicate<T> match)
        {
            return items.FindIndex(match);
        }

        /// <summary>
        /// A copy of the items, for enumerations that must not be disturbed by changes.
        /// </summary>
        public T[] ToArray()
        {
            return items.ToArray();
        }

        /// <summary>
        /// Moves the cursor to the first item; false when there is none.
        /// </summary>
        public bool First(int cursor, out T item)
        {
            cursors[cursor] = 0;
            return Current(cursor, out item);
        }

        /// <summary>
        /// Moves the cursor to the next item; false past the last one.
        /// </summary>
        public bool Next(int cursor, out T item)
        {
            if (cursors[cursor] < items.Count)
                cursors[cursor]++;
            return Current(cursor, out item);
        }

        private bool Current(int cursor, out T item)
        {
            int pos = cursors[cursor];
            if (pos >= 0 && pos < items.Count)
            {
                item = items[pos];
                return true;
            }
            item = default(T);
            return false;
        }

        private void ResetCursors()
        {
            // A cursor that was never started gives the first item on Next.
            for (int c = 0; c < cursors.Length; c++)
                cursors[c] = -1;
        }
    }

    /// <summary>
    /// Texts per language id (names, messages, URLs), in the order the languages were first set.
    /// </summary>
    internal class LangTextList
    {
        private readonly ItemList<KeyValuePair<int, string>> texts;

        public LangTextList(int cursorCount)
        {
            texts = new ItemList<KeyValuePair<int, string>>(cursorCount);
        }

        public int Count
        {
            get { return texts.Count; }
        }

        private int IndexOf(int langId)
        {
            return texts.FindIndex(delegate(KeyValuePair<int, string> kv) { return kv.Key == langId; });
        }

        /// <summary>
        /// The text of the language; false when the language has none.
        /// </summary>
        public bool TryGet(int langId, out string text)
        {
            int i = IndexOf(langId);
            text = i >= 0 ? texts[i].Value : null;
            return i >= 0;
        }

        /// <summary>
        /// Sets the text of a language; an existing language keeps its place. Returns whether
        /// anything changed. A null text changes nothing.
        /// </summary>
        public bool Set(int langId, string text)
        {
            if (text == null)
                return false;
            int i = IndexOf(langId);
            if (i >= 0)
            {
                if (string.Equals(texts[i].Value, text, StringComparison.Ordinal))
                    return false;
                texts[i] = new KeyValuePair<int, string>(langId, text);
                return true;
            }
            texts.Add(new KeyValuePair<int, string>(langId, text));
            return true;
        }

        /// <summary>
        /// Removes the text of a language; false when the language has none.
        /// </summary>
        public bool Remove(int langId)
        {
            int i = IndexOf(langId);
            if (i < 0)
                return false;
            texts.RemoveAt(i);
            return true;
        }

        /// <summary>
        /// The first text, null when there is none.
        /// </summary>
        public string FirstText()
        {
            return texts.Count > 0 ? texts[0].Value : null;
        }

        /// <summary>
        /// Starts the cursor: the language id of the first text, or -1 and null when there is none.
        /// </summary>
        public int First(int cursor, out string text)
        {
            KeyValuePair<int, string> kv;
            return Result(texts.First(cursor, out kv), kv, out text);
        }

        /// <summary>
        /// Moves the cursor on: the language id of the next text, or -1 and null after the last.
        /// </summary>
        public int Next(int cursor, out string text)
        {
            KeyValuePair<int, string> kv;
            return Result(texts.Next(cursor, out kv), kv, out text);
        }

        private static int Result(bool found, KeyValuePair<int, string> kv, out string text)
        {
            if (!found)
            {
                text = null;
                return -1;
            }
            text = kv.Value;
            return kv.Key;
        }

        public KeyValuePair<int, string>[] ToArray()
        {
            return texts.ToArray();
        }

        public void CopyFrom(LangTextList other)
        {
            foreach (KeyValuePair<int, string> kv in other.ToArray())
                texts.Add(kv);
        }
    }

    /// <summary>
    /// Builds the exceptions the library throws.
    /// </summary>
    internal static class EvtCfgError
    {
        public static COMException Make(EVTCFG_ERRORS error, string message)
        {
            return new COMException(message, (int)error);
        }

        /// <summary>
        /// The end of an enumeration. The message is empty, so ErrorMessageHandler shows nothing.
        /// </summary>
        public static COMException NoMoreItems()
        {
            return new COMException("", (int)EVTCFG_ERRORS.EVTCFGERR_NO_MORE_ITEMS);
        }
    }
}
