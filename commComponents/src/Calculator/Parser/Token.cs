/*
 * Holds the ordered child items of a Token and lets them be walked with foreach. Adding an item,
 * at the end or at the front, also points that item's parent field back at this collection.
 * Enumeration goes through a hand-written enumerator that indexes the same underlying list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace commComponents.Calculator.Parser
{
    public class TokenItems : IEnumerable<TokenItem>
    {
        private List<TokenItem> items;
        private Token parent;

        public TokenItems(Token Parent)
        {
            parent = Parent;
            items = new List<TokenItem>();
        }

        public Token Parent 
        {
            get { return parent; }
        }

        public int Count 
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Only inserts and sets the back-reference, so an item added to a second collection sits
        /// in both lists but keeps only the latest parent.
        /// </summary>
        public void Add(TokenItem TItem)
        {
            items.Add(TItem);
            TItem.parent = this;
        }

        /// <summary>
        /// Shifts every existing item up by one, so the indexer at 0 now returns this item.
        /// </summary>
        public void AddToFront(TokenItem TItem)
        {
            items.Insert(0, TItem);
            TItem.parent = this;
        }

        public TokenItem this[Int32 index]
        {
            get { return items[index]; }
        }

        #region IEnumerable<TokenItem> Members

        public IEnumerator<TokenItem> GetEnumerator()
        {
            return new TokenItemsEnumerator(this.items);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new TokenItemsEnumerator(this.items);
        }

        #endregion
    }

    /// <summary>
    /// Walks the shared list by index with no change tracking, so items added past the current
    /// position during a loop are still visited.
    /// </summary>
    public class TokenItemsEnumerator : IEnumerator<TokenItem>
    {
        List<TokenItem> items;
        int location;

        public TokenItemsEnumerator(List<TokenItem> Items)
        {
            this.items = Items;
            // -1 means before the first item, so the first MoveNext lands on index 0.
            location = -1;
        }

        #region IEnumerator<TokenItem> Members

        public TokenItem Current
        {
            get
            {
                if (location >= 0 && location < items.Count)
                    return items[location];

                throw new System.InvalidOperationException("The enumerator is out of bounds");
            }
        }

        public void Dispose()
        { 
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get
            {
                if (location >= 0 && location < items.Count)
                    return items[location];

                throw new System.InvalidOperationException("The enumerator is out of bounds");
            }
        }

        public bool MoveNext()
        {
            // For a two-item list, successive calls return true (0), true (1), then false (2),
            // after which Current throws.
            location++;
            return location < items.Count;
        }

        public void Reset()
        {
            location = -1;
        }

        #endregion
    }
}
