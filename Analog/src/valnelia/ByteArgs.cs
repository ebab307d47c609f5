/*
 * Event data that carries two integer counts, downloaded and total, each with a plain getter and
 * setter and no check between them.
 */
namespace valnelia
{
    using System;

    public class ByteArgs : EventArgs
    {
        /// <summary>
        /// Stays zero, like _total, until its setter is called.
        /// </summary>
        private int _downloaded;
        private int _total;

        public int downloaded
        {
            get
            {
                return this._downloaded;
            }
            set
            {
                this._downloaded = value;
            }
        }

        public int total
        {
            get
            {
                return this._total;
            }
            set
            {
                this._total = value;
            }
        }
    }
}
