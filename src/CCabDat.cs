/*
 * Holds five text values, exposed as F, Zw, Len, VF and db100, as plain string properties that
 * each read and write their own backing field with no parsing or checks. Every value stays a
 * string, so any caller that needs numbers must convert and validate them itself.
 */
namespace NanoVNA_Leitung
{
    public class CCabDat 
    {

        private string _f = default(string);

        private string _zw = default(string);

        private string _len = default(string);

        private string _vf = default(string);

        private string _db100 = default(string);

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

        public string Zw
        {
            get
            {
                return this._zw;
            }
            set
            {
                this._zw = value;
            }
        }

        public string Len
        {
            get
            {
                return this._len;
            }
            set
            {
                this._len = value;
            }
        }

        public string VF
        {
            get
            {
                return this._vf;
            }
            set
            {
                this._vf = value;
            }
        }

        public string db100
        {
            get
            {
                return this._db100;
            }
            set
            {
                this._db100 = value;
            }
        }

        /// <summary>
        /// Leaves every field null until a property setter fills it.
        /// </summary>
        public CCabDat()
        {
        }
    }
}
