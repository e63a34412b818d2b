/*
 * A plain holder that pairs a page number with a string value, with no checks on either.
 */
using System;

namespace InsertLabel
{
    public class RabelValue
    {
        private int page;
        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        private String value;
        public String Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
