using System;
using System.Numerics;

namespace NanoVNA_Leitung
{
    /// <summary>
    /// Some Functions generally useful functions with S-Parameters
    /// </summary>
    public static class CSP
    {
        /// <summary>
        /// Reference resistance for the S-parameter conversions in this class.
        /// </summary>
        static double R0 = 50;

        /// <summary>
        /// Set only by getSp. getRFe, getRFa, getZe, getZa, getRFe_ and getS21b read them, so getSp
        /// must run first or they throw NullReferenceException. All callers share this one state.
        /// </summary>
        static double[] s11;
        static double[] s12;
        static double[] s21;
        static double[] s22;



        /// <summary>
        /// Convert Complex S-Parameters (real and imaginary part)
        /// to dB-Scale and degree
        /// input-array [0]...real part [1]...imaginary part
        /// output-Array [0]...20*log(magnitude) [1]....phi (°)
        /// </summary>
        /// <returns></returns>
        public static double[] getDbPhi(double [] kP)
        {
            
            // A zero magnitude gives −∞ dB. E.g. {0.5, 0} gives about −6.02 dB and 0°.
            double mag=Math.Sqrt(kP[0] * kP[0] + kP[1] * kP[1]);
           
            double phi = Math.Atan2(kP[1], kP[0])*180/Math.PI;
           
            return new double[2] { 20.0 * Math.Log10(mag),phi};
        }
        /// <summary>
        /// Calculate the complex impedance for a complex S-Value  
        /// </summary>
        /// <returns></returns>
        public static double [] getZ(double [] s)
        {
            //z= R0*(1+S11)/(1-S11);

            double[] A = new double[2];
            A[0] = 1; A[1] = 0;
            // s = 1 makes the divisor zero. E.g. s = 0 gives 50 Ω and s = 1/3 gives 100 Ω.
            double[] B = CK.subN(A, s);
            double[] daZaehler = CK.addN(A, s);

            double[] daQ = CK.divN(daZaehler, B);

            return new double[2] { daQ[0] * R0,daQ[1] * R0 };

        }
        /// <summary>
        /// Calculate the SWR for a given S11 of a one-port or source-port of q two-port
        /// </summary>
        /// <returns></returns>
        public static double getSWR(double[] s)
        {
            // |s| = 1 gives infinity, and |s| > 1 gives a negative value.
            double zaehler = 1 + Math.Sqrt(s[0] * s[0] + s[1] * s[1]);
            double nenner = 1 - Math.Sqrt(s[0] * s[0] + s[1] * s[1]);
        
            return zaehler / nenner;
        }

        private static double[] getRF(double[] z) // z is any antenna impedance
        {
            double[] daZaehler = new double[2];
            // (z − R0)/(z + R0); e.g. 100 Ω gives 1/3 and 50 Ω gives 0.
            daZaehler[0] = z[0] - R0;
            daZaehler[1] = z[1];
            double[] daNenner = new double[2];
            daNenner[0] = z[0] + R0;
            daNenner[1] = z[1];

            double[] rf = CK.divN(daZaehler, daNenner);

            return rf;

        }

        /// <summary>
        /// Calculate the Reflectioncoefficient of the load impedance zl if a cable
        /// connects zg with zl
        /// </summary>
        /// <returns></returns>
        public static double[] getRFe(double[] zl)
        {


            
            double[] rf = getRF(zl);  // Reflexionsfaktor rf auf zl
            
            // Γin = s11 + s12·s21·Γl/(1 − s22·Γl), with Γl the load reflection.
            double[] A = CK.multN(s12, s21);
            double[] B= CK.multN(A, rf);
            double[] C = CK.multN(s22, rf);
   
            double[] D = CK.subN(new double[2] { 1, 0 }, C); 
            double[] E= CK.divN(B, D);

            double[] F = CK.addN(s11, E);

            return F;
        }

        /// <summary>
        /// Calc the Reflectioncoefficient at the generator if a cable
        /// connects a generator with a antenna
        /// </summary>
        /// <returns></returns>
        public static double[] getRFa(double[] zg)
        {

            double[] rfg = getRF(zg); // Reflectionscoefficent of zg

            
            
            // Γout = s22 + s12·s21·Γg/(1 − s11·Γg), the mirror of getRFe.
            double[] A = CK.multN(s12, s21);
            double[] B = CK.multN(A, rfg);
            double[] C = CK.multN(s11, rfg);

            double[] D = CK.subN(new double[2] { 1, 0 }, C);
            
            double[] E = CK.divN(B,D);

            double[] F = CK.addN(s22, E);

            return F;
            
        }

        /// <summary>
        /// Calculate the input impedance of a cable if it is
        /// terminated with a connected load
        /// </summary>
        /// <returns></returns>
        public static double[] getZe(double[] zl)
        {

            double[] rfe = getRFe(zl);
            double[] daZaehler = new double[2];
            daZaehler[0] = 1+rfe[0];
            daZaehler[1] = rfe[1];

            double[] daNenner = new double[2];
            daNenner[0] = 1 - rfe[0];
            daNenner[1] = -rfe[1];

            // Z = R0·(1+Γ)/(1−Γ); Γ = 1 gives a zero divisor.
            daZaehler = CK.divN(daZaehler, daNenner);

            daZaehler[0] = daZaehler[0] * R0;
            daZaehler[1] = daZaehler[1] * R0;



            return daZaehler;


        }

        /// <summary>
        /// Calculate the antenna impedance once a cable terminates a generator
        /// </summary>
        /// <returns></returns>
        public static double[] getZa(double[] zg)
        {
            double[] rfa = getRFa(zg);
            double[] daZaehler=new double[2];
            daZaehler[0] = 1 + rfa[0];
            daZaehler[1] = rfa[1];

            double[] daNenner = new double[2];
            daNenner[0] = 1 - rfa[0];
            daNenner[1] = -rfa[1];

            daZaehler = CK.divN(daZaehler, daNenner);

            daZaehler[0] = daZaehler[0] * R0;
            daZaehler[1] = daZaehler[1] * R0;

            return daZaehler;

        }

        /// <summary>
        /// Calculate the S-Parameters (referenced to R0) of a two-port
        /// from its Y-Parameters in mS and keep them for the other functions
        /// </summary>
        /// <returns></returns>
        public static double[,] getSp(double[] y11, double[] y12, double[] y21, double[] y22)
        {
            // y in mS times R0/1000 equals y·R0 in siemens times ohm, so the normalised values are
            // unitless; e.g. 20 mS with R0 = 50 gives 1.
            double r = R0 / 1000;

            double[] y11n = CK.smultN(y11, r);
            double[] einsPlusY11 = CK.saddN(y11n, 1);
            double[] einsMinusY11 = CK.saddN(CK.negN(y11n), 1);

            double[] y22n = CK.smultN(y22, r);
            double[] einsPlusY22 = CK.saddN(y22n, 1);
            double[] einsMinusY22 = CK.saddN(CK.negN(y22n), 1);

            double[] y12y21 = CK.smultN(CK.multN(y12, y21), r * r);
            double[] y12n = CK.smultN(y12, 2 * r);
            double[] y21n = CK.smultN(y21, 2 * r);

            // S11 = ((1−y11)(1+y22) + y12y21)/Δ, with S22 the same after swapping 11 and 22. S12 =
            // −2y12/Δ, S21 = −2y21/Δ and Δ = (1+y11)(1+y22) − y12y21, all on normalised values.
            s11 = CK.addN(CK.multN(einsMinusY11, einsPlusY22), y12y21);
            s12 = CK.negN(y12n);
            s21 = CK.negN(y21n);
            s22 = CK.addN(CK.multN(einsPlusY11, einsMinusY22), y12y21);

            double[] daNenner = CK.subN(CK.multN(einsPlusY11, einsPlusY22), y12y21);

            s11 = CK.divN(s11, daNenner);
            s12 = CK.divN(s12, daNenner);
            s21 = CK.divN(s21, daNenner);
            s22 = CK.divN(s22, daNenner);

            // Row 0 holds S11 then S12, row 1 S21 then S22, each as re, im.
            double[,] S = new double[2, 4];

            S[0, 0] = s11[0];
            S[0, 1] = s11[1];
            S[0, 2] = s12[0];
            S[0, 3] = s12[1];

            S[1, 0] = s21[0];
            S[1, 1] = s21[1];
            S[1, 2] = s22[0];
            S[1, 3] = s22[1];

            return S;
        }

        /// <summary>
        /// Calculate the transmission S21 between a generator zg and a load zl
        /// output-Array [0]...real part [1]...imaginary part [2]...|S21|²
        /// </summary>
        /// <returns></returns>
        public static double[] getS21b(double[] zg, double[] zl)
        {
            double[] A = new double[2] { 1, 0 };

            double[] rfg = getRF(zg);
            double[] rfl = getRF(zl);

            double rfgq = rfg[0] * rfg[0] + rfg[1] * rfg[1];
            double rflq = rfl[0] * rfl[0] + rfl[1] * rfl[1];
            // An impedance with a negative real part gives |Γ| > 1 and NaN here.
            double faktor = Math.Sqrt(1 - rfgq) * Math.Sqrt(1 - rflq);

            double[] daZaehler = new double[2] { s21[0] * faktor, s21[1] * faktor };

            double[] B = CK.subN(A, CK.multN(s11, rfg));
            double[] C = CK.subN(A, CK.multN(s22, rfl));
            double[] D = CK.multN(CK.multN(s12, s21), CK.multN(rfg, rfl));
            // The denominator is (1 − s11Γg)(1 − s22Γl) − s12s21ΓgΓl. [2] = |S21|² is the share of
            // available generator power reaching the load.
            double[] daNenner = CK.subN(CK.multN(B, C), D);

            double[] E = CK.divN(daZaehler, daNenner);
            double betragq = E[0] * E[0] + E[1] * E[1];

            return new double[3] { E[0], E[1], betragq };
        }

        /// <summary>
        /// The Reflectioncoefficient from a S-Parameter is calculated according
        /// this formula... 
        /// </summary>
        /// <returns></returns>
        
        public static double[] getRF_(double[] z1,double[] z2)
        {
            // The numerator is conj(z1) − z2, so |Γ| measures the conjugate mismatch; e.g. z1 = 50
            // + j25 and z2 = 50 − j25 give 0 and an SWR of 1.
            double daN1= z1[0] - z2[0];
            double daN2 = -(z1[1] + z2[1]);
            double daNN1 = z1[0] + z2[0];
            double daNN2 = z1[1] + z2[1];


            double[] Z = new double[2];
            Z[0] = (daN1 * daNN1 + daN2 * daNN2) / (daNN1 * daNN1 + daNN2 * daNN2);
            Z[1] = (daN2 * daNN1 - daN1 * daNN2) / (daNN1 * daNN1 + daNN2 * daNN2);

            double rfabs = Math.Sqrt(Z[0] * Z[0] + Z[1] * Z[1]);
            double swr = (1 + rfabs) / (1 - rfabs);

            return new double[3] { Z[0],Z[1], swr  };



        }

        /// <summary>
        /// Calculate the Reflectioncoefficient at the generator of a cable if a 
        /// load zl terminate the cable.
        /// </summary>
        /// <returns></returns>

        public static double[] getRFe_(double[] zg,double[] zl)
        {
            double[] rf = getRFe(zl);
            double[] A = new double[2];
            A[0] = 1;
            A[1] = 0;
            double[] B = CK.addN(A, rf);
            double[] C = CK.subN(A, rf);
            // D = (1+Γ)/(1−Γ) is the input impedance normalised to R0. Only the real part of zg
            // enters the comparison below.
            double[] D = CK.divN(B, C);
            double[] E = new double[2];
            E[0] = zg[0] / R0;
            E[1] = 0;
            double[] F= CK.subN(E, D);
            double[] G = CK.addN(E, D);
            double[] H = CK.divN(F, G);
            return H;
        }

        /// <summary>
        /// Calculate the cable data from an s2p-file with the followning
        /// input-parameters:
        /// s11...complex s11-parameter from s2p-file
        /// s21...complex s21-parameter from s2p-file
        /// lg...length of the cable in m
        /// f...measurement frequency
        /// </summary>
        /// <returns></returns>

        public static double[] extrCableDat(double[] s11, double[] s21,double lg,double f)
        {

            double[] A = new double[2] { 1, 0 };
            double[] B = new double[2] { 2, 0 };

            double[] s11q= CK.multN(s11,s11); // s11² complex
            double[] s21q = CK.multN(s21, s21); // s21² complex

            //Calc Z0
            double[] zaehx = CK.addN(A,s11);
            double[] zaeh= CK.multN(zaehx, zaehx);

            double[] zaeh1= CK.subN(zaeh, s21q);

            double[] nen1 = CK.subN(A, s11);
            double[] nen2= CK.multN(nen1, nen1);
            double[] nenn = CK.subN(nen2, s21q);

            // Z0 = R0·√(((1+s11)² − s21²)/((1−s11)² − s21²)), referenced to R0.
            double[] divz = CK.divN(zaeh1, nenn);

            double[] z0 = CK.sqrtN(divz);
            z0[0]=R0* z0[0];
            z0[1] = R0 * z0[1];



            // Calc gamma
            double[] gzaehx = CK.subN(A, s11q);
            double[] gzaeh = CK.addN(gzaehx, s21q);
            double[] gnen = CK.multN(B, s21);

            // K = (1 − s11² + s21²)/(2·s21); the two roots K ± √(K² − 1) are the candidates for
            // e^(−γ·lg).
            double[] gamdivz = CK.divN(gzaeh, gnen);
            double[] gamdivzq= CK.multN(gamdivz, gamdivz); // gamdivz²
            double[] gamdivzqmg= CK.subN(gamdivzq, A); // gamdivz²-1
            double[] gamdivzqmgz = CK.sqrtN(gamdivzqmg);
            double[] gam1 = CK.addN(gamdivz, gamdivzqmgz);
            double[] gam2 = CK.subN(gamdivz, gamdivzqmgz);

            double absg1 = Math.Sqrt(gam1[0] * gam1[0] + gam1[1] * gam1[1]);
            double absg2 = Math.Sqrt(gam2[0] * gam2[0] + gam2[1] * gam2[1]);

            double[] gam = null;

            // The two roots multiply to 1, so one lies on or inside the unit circle. When both
            // have magnitude 1, the second assignment keeps gam2.
            if (absg1 <= 1) gam = gam1;
            if (absg2 <= 1) gam = gam2;

            double [] gamman= CK.lnN(gam);

            // ln gives −γ·lg; dividing by −lg leaves gamma in Np/m and rad/m. The angle is lnN's
            // principal value, so beta is unique only while beta·lg stays below π.
            gamman[0] = -gamman[0] / lg;
            gamman[1] = -gamman[1] / lg;

            double k = gamman[1];

            // With f in MHz and 300 as c in m/µs this is the velocity factor; e.g. f = 100 and
            // beta = 3.17 rad/m give about 0.66.
            double v = (2 * Math.PI * f) / ((300)*k);




            double[] result = new double[5];
            result[0] = z0[0];
            result[1] = z0[1];
            // 8.686 = 20/ln10 turns Np/m into dB/m; [3] is beta in degrees per metre.
            result[2] = gamman[0] * 8.686; 
            result[3] = gamman[1] * 180 / Math.PI;
            result[4] = v;

            return result;




        }


        public static double CalcCableLoss(Complex s11,Complex s21)
        {

            double p =s11.Magnitude* s11.Magnitude;
            double l = s21.Magnitude * s21.Magnitude;
            
            // The loss leaves out the reflected power: −10·log10(|S21|²/(1 − |S11|²)). E.g. |S11|
            // = 0 and |S21|² = 0.5 give about 3.01 dB; |S11| = 1 divides by zero.
            double a = (-10) * Math.Log10(l / (1 - p));
            return a;
            
        }

        
        /// <summary>
        /// Calculate the VSWR for a cable with a given loss
        /// as function of fequency
        /// </summary>
        /// <returns></returns>
        public static double getSWRL(double VSWR,double dB100,double fdb,double len, double f)
        {

            double mr=(VSWR - 1) / (VSWR + 1);
            // Loss over len, scaled from fdb to f by √(f/fdb); e.g. 5 dB/100 m, f = fdb and len =
            // 30 give 1.5 dB.
            double dB=((dB100 / 100) * Math.Sqrt(f  / fdb))*len  ; 

            // 10^(dB/10) is the round-trip loss as a voltage ratio, and it raises the reflection.
            // E.g. VSWR 2 gives mr = 1/3, mx ≈ 0.471 and a result of about 2.78. mx ≥ 1 gives
            // infinity or a negative value.
            double mx = mr * Math.Pow(10, dB / 10);

            double swr = (1 + mx) / (1 - mx);


           

            return swr;


        }

        

    }
}
