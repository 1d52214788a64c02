/*
 * Holds one row of results as five strings: F plus the real and imaginary parts of S11 and S21,
 * each property reading and writing its own field. Nothing converts or checks the text, so whoever
 * fills and reads a row must agree on the number format.
 */
namespace NanoVNA_Leitung
{
    public class CResRow
    {

        private string _f = default(string);

        
        private string _reS11 = default(string);

        
        private string _imS11 = default(string);

        
        private string _reS21 = default(string);

        
        private string _imS21 = default(string);

        public string F
        {
            get
            {
                return this._f;
            }
            set
            {
                this._f = value;
            }
        }

        

        public string ReS11
        {
            get
            {
                return this._reS11;
            }
            set
            {
                this._reS11 = value;
            }
        }

        
        public string ImS11
        {
            get
            {
                return this._imS11;
            }
            set
            {
                this._imS11 = value;
            }
        }

        
        public string ReS21
        {
            get
            {
                return this._reS21;
            }
            set
            {
                this._reS21 = value;
            }
        }

        
        public string ImS21
        {
            get
            {
                return this._imS21;
            }
            set
            {
                this._imS21 = value;
            }
        }

        /// <summary>
        /// Leaves all five fields null, so a column read before its setter has run returns null.
        /// </summary>
        public CResRow()
        {
        }
    }
}
