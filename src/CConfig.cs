/*
 * Stores ten configuration values as strings, each public property reading and writing one private
 * field under a different single-letter name; for example, Z keeps its value in l and VF in m. The
 * class is marked Serializable so BinaryFormatter, as used by CPersistenz.saveObject, can write
 * it, and nothing here parses or checks the text.
 */
using System;

namespace NanoVNA_Leitung
{
    /// <summary>
    /// BinaryFormatter records the private field names l through x rather than the property names.
    /// Renaming one of those fields makes files written before the rename fail to load, while
    /// renaming a property has no such effect.
    /// </summary>
    [Serializable]
    public class CConfig
    {
        
        private string l = default(string);

       
        private string m = default(string);

        private string p = default(string);

        private string q = default(string);

        private string r = default(string);

        private string t = default(string);

        private string u = default(string);

        private string v = default(string);

        private string w = default(string);

       
        private string x = default(string);

        public string Z
        {
            get
            {
                return this.l;
            }
            set
            {
                this.l = value;
            }
        }

       
        public string VF
        {
            get
            {
                return this.m;
            }
            set
            {
                this.m = value;
            }
        }

       
        public string db100
        {
            get
            {
                return this.p;
            }
            set
            {
                this.p = value;
            }
        }

       
        public string fdb
        {
            get
            {
                return this.q;
            }
            set
            {
                this.q = value;
            }
        }

       
        public string lg
        {
            get
            {
                return this.r;
            }
            set
            {
                this.r = value;
            }
        }

       
        public string f
        {
            get
            {
                return this.t;
            }
            set
            {
                this.t = value;
            }
        }

       
        public string rg
        {
            get
            {
                return this.u;
            }
            set
            {
                this.u = value;
            }
        }

       
        public string xg
        {
            get
            {
                return this.v;
            }
            set
            {
                this.v = value;
            }
        }

       
        public string rl
        {
            get
            {
                return this.w;
            }
            set
            {
                this.w = value;
            }
        }

       
        public string xl
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        /// <summary>
        /// All ten values start as null, so an instance saved before its setters run is written
        /// with null fields.
        /// </summary>
        public CConfig()
        {
        }
    }
}
