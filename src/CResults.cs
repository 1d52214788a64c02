/*
 * Wraps a list of CResRow rows that starts empty; the Results setter can replace it, including
 * with null.
 */
using System.Collections.Generic;

namespace NanoVNA_Leitung
{
    public class CResults
    {
        public CResults()
        {
          
            _results = new List<CResRow>();
        }

        private IList<CResRow> _results;

        public IList<CResRow> Results
        {
            get { return _results; }
            set { _results = value; }
        }



    }
}
