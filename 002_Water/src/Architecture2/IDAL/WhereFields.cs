/*
 * Collects query conditions in the order they are added, with no removal, and exposes them only
 * through enumeration and Count; BaseBLL hands an instance unchanged to the DAL.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Water.Architecture2.IDAL
{
    /// <summary>
    /// Where字段集合: the conditions of one query, joined with AND.
    /// </summary>
    public class WhereFields : IEnumerable<WhereField>
    {
        private List<WhereField> whereFields = new List<WhereField>();

        public int Count
        {
            get { return whereFields.Count; }
        }

        public void Add(string name, OperatorType _operator, object value)
        {
            // The constructor takes the value before the operator, the reverse of Add's order.
            // Adding the same name twice keeps two separate conditions.
            whereFields.Add(new WhereField(name, value, _operator));
        }

        public void Add(string name, OperatorType _operator, object value, bool ignoreCase)
        {
            whereFields.Add(new WhereField(name, value, _operator, ignoreCase));
        }

        public IEnumerator<WhereField> GetEnumerator()
        {
            return whereFields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
