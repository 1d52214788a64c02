using System;
using System.Numerics;

namespace NanoVNA_Leitung
{
    /// <summary>
    /// Shared static state: calcCable fills y11 and y21, callers set zg and zl, getZe and getZa
    /// fill ze and za, and getVu fills vu. Call in that order, because later methods read these
    /// fields.
    /// </summary>
    public static class CYP
    { 
       // Y-Parameters in mS
        public static Complex y11 = new Complex(0,0);
        public static Complex y21 = new Complex(0,0);
        public static Complex zg= new Complex(0,0);
        public static Complex zl= new Complex(0,0);
        static Complex ze=new Complex(0,0);
        static Complex za= new Complex(0,0);
        static Complex vu = new Complex(0, 0);

        // Functions 

        // Resulting Y-Parameters (along the cable) in mS
        // Zo...wavefield resistance Ohm
        // vf.......VF (0..1)
        // a100....attenuation in dB/100m
        // F........Frequency in MHz
        // lg.......cablelength in m
        public static double[] calcCable(double Zo, double vf, double a100, double lg, double F)
        {
            double f = F * 1000000;// Hz
            double w = 2 * Math.PI * f; // rad/s
            double v = vf * 299792458; // m/s
            // a100/(2000·log10 e) = a100/868.6 converts dB per 100 m to Np/m; e.g. 8.686 dB/100 m
            // gives 0.01 Np/m.
            double alpha = a100 / (2000 * Math.Log10(Math.E));
            double beta = w / v;
           

            Complex gamma = new Complex(alpha, beta);

            Complex gl= gamma* lg;
        
            Complex GLSin= Complex.Sinh(gl);
            
            Complex GLCos= Complex.Cosh(gl);
       
            
            // Q is tanh(γl); lg = 0 makes it zero and both Y values non-finite.
            Complex Q= GLSin / GLCos;
            // Y11 = coth(γl)/Zo in mS. Only y11 and y21 are kept because the line is symmetric:
            // Y22 = Y11 and Y12 = Y21.
            y11 = (1000 / (Zo * Q));
            y21 = -1000 /(Zo * GLSin);
          
            double y11r = y11.Real; // mS
            double y11i = y11.Imaginary;

            double y21r = y21.Real;
            double y21i = y21.Imaginary;

            return new double[4] { y11r,y11i,y21r,y21i };
            


        }


        /// <summary>
        /// Calculate the inputimpedance at port 1(left) when the parameters of the cable
        /// are known and terminated with zl
        /// </summary>
        /// <returns></returns>
        public static Complex getZe() 
        {
            // Here y11 also stands for y22; 1000/zl is the load admittance in mS.
            Complex X = y11 - y21 * y21 / (y11 + 1000 / zl);
            ze =(1 / X)*1000;
            return ze; // ze in ohm
        }

        /// <summary>
        /// Calculate the input impedance at port 2 (right) when the cable
        /// are known and terminated with zg
        /// </summary>
        /// <returns></returns>
        public static Complex getZa() // Eingangswiderstand an Port 2, wenn Zg angeschlossen
        {
            Complex X = y11 - y21 * y21 / (y11 + 1000/zg);
            za=1 / X * 1000;
            return za;//za in ohm
        }

        /// <summary>
        /// Calculate the Reflection-Coefficient at the Generator if zg is
        /// connected at port 2
        /// </summary>
        /// <returns></returns>
        public static Complex getRFe()
        {
            
             Complex r0 = new Complex(zg.Real, 0); // < Das ist nur reell-wichtig

            // zg's reactance is added in series to ze, and its resistance is the reference; e.g.
            // zg = 50 + j10 and ze = 50 − j10 give 0.
            Complex Z = new Complex(ze.Real, ze.Imaginary + zg.Imaginary);
            
            Complex Re = (r0 - Z) / (r0 + Z);
            
            return Re; // reflection coefficient
        }


        /// <summary>
        /// Calculate the reflection-factor at port 1 or 2 for the given Load 
        /// connected at port 1 resp. port 2
        /// </summary>
        /// <returns></returns>
        public static Complex getRFa()
        {
           
 

            Complex r0 = new Complex(zl.Real, 0); // < Nur reell wichtig
            Complex Z = new Complex(za.Real,za.Imaginary + zl.Imaginary);


            Complex Ra = (r0 - Z) / (r0 + Z);

            return Ra; // reflection coefficient
        }

        /// <summary>
        /// Calculate the matching factor (power transfer) at port 1
        /// </summary>
        /// <returns></returns>
        public static double getSWRe()
        {
            
            // Mismatch factor 4·Rg·Re(ze)/|zg + ze|², which is 1 at conjugate match; e.g. zg = 50
            // and ze = 100 give about 0.889.
            double zz = (4 * zg.Real * ze.Real) / ((zg + ze).Magnitude* (zg + ze).Magnitude);
             
            return zz;
        }

        /// <summary>
        /// Calculate the matching factor (power transfer) at port 2
        /// </summary>
        /// <returns></returns>
        public static double getSWRa()
        {

            double zz = (4 * zl.Real * za.Real) / ((zl + za).Magnitude* (zl + za).Magnitude);

            return zz;
        }

        /// <summary>
        /// Calculate the SWR for a given reflection-factor 
        /// </summary>
        /// <returns></returns>
        public static double getSWR(Complex rf)
        {
            
            double rx = rf.Magnitude;
            // |rf| = 1 gives infinity.
            double swr = (1 + rx) / (1 - rx);
            return swr;
        }


        /// <summary>
        /// Calculate the Overload-factor
        /// </summary>
        /// <returns></returns>
        public static Complex getVu()  // Anpassung der komplexen Aq
        {
          
            
            // Ratio of load voltage to generator voltage: 1000/zg is the source current per volt
            // in mS, and it is divided by the loaded determinant.
            vu = -1000 / zg * y21 / ((y11 + 1000 / zg) * (y11 + 1000 / zl) - y21 * y21);
            
      

            return vu;
        }

        /// <summary>
        /// Calculate the Overload-Power-Factor
        /// </summary>
        /// <returns></returns>
        public static double getVp()
        {
    
            // Only the real part of zg/zl is kept. For real impedances this is load power over
            // available power; e.g. |vu| = 0.5 with zg = zl gives 1.
            double x = (vu.Magnitude * vu.Magnitude * 4 * zg / zl).Real;
            return x;
        }

        
    }
}
