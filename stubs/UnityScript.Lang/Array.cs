// Plain stand-in for the UnityScript runtime's Array (not served here): a list made by a cast from
// the engine's Component[], with Count and enumeration in order.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private readonly List<object> items;

        public Array(IEnumerable<object> items)
        {
            this.items = new List<object>(items);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public static implicit operator Array(Component[] components)
        {
            return new Array(components);
        }
    }
}
