/*
 * Provides complex arithmetic on two-element double arrays, real part at index 0 and imaginary
 * part at index 1, and builds a uniform transmission-line model on it. getY turns cable data into
 * a symmetric admittance matrix in millisiemens, and getZe, getZa and getVp combine its entries
 * with source or load impedances in ohms. The array-returning methods each allocate a new result
 * and none of them writes to its arguments.
 */
using System;

namespace NanoVNA_Leitung
{
    public static class CK
    {
        // Addition
        public static double[] addN(double[] Z1, double[] Z2)
        {
            return new double[] { Z1[0] + Z2[0], Z1[1] + Z2[1] };
        }

        // a-Z
        public static double[] saddN(double[] Z1, double z)
        {
            // Adds the real scalar to the real part only; for example, {2, 3} with z = 1 gives {3,
            // 3}.
            return new double[] { Z1[0] + z, Z1[1] };
        }

   

        // Subtraktion
        public static double[] subN(double[] Z1, double[] Z2)
        {
            return new double[] { Z1[0] - Z2[0], Z1[1] - Z2[1] };
        }

        // Multiplikation
        public static double[] multN(double[] Z1, double[] Z2)
        {
            return new double[] { Z1[0] * Z2[0] - Z1[1] * Z2[1],
            Z1[0] * Z2[1] + Z1[1] * Z2[0] };
        }

        // Skalar-Multiplikation
        public static double[] smultN(double[] Z, double a)
        {
            return new double[] { a * Z[0], a * Z[1] };
        }

        // Division
        public static double[] divN(double[] Z1, double[] Z2)
        {
            double[] Z3 = new double[2];
            // Multiplies by the conjugate of Z2 over its squared magnitude; for example, {1, 0} /
            // {0, 1} gives {0, -1}. A zero divisor makes daB zero, so the parts become NaN or
            // Infinity rather than throwing.
            double daB = Z2[0] * Z2[0] + Z2[1] * Z2[1];
            Z3[0] = (Z1[0] * Z2[0] + Z1[1] * Z2[1]) / daB;
            Z3[1] = (Z1[1] * Z2[0] - Z1[0] * Z2[1]) / daB;
            return Z3;
        }

        public static double[] invN(double[] Z)
        {
            double[] Zi = new double[2];
            double daB = Z[0] * Z[0] + Z[1] * Z[1];
            Zi[0] = Z[0] / daB;
            Zi[1] = -Z[1] / daB;
            return Zi;
        }

        public static double[] negN(double[] Z)
        {
            return new double[]
            { -Z[0], -Z[1] };

        }


        // Parallelschaltungen
        public static double[] parN(double[] Z1, double[] Z2)
        {
            double[] daZ = multN(Z1, Z2);
            double[] danZ = addN(Z1, Z2);
            double[] Z = divN(daZ, danZ);
            return Z;
        }


        // Trigonometrische Berechnungen

        public static double[] pol_kart(double[] P) // man übergibt Winkel im grd
        {
            double[] Z = new double[2];
            // Converts the degree angle to radians first, so {2, 90} gives roughly {0, 2}.
            double phi = P[1] * 2 * Math.PI / 360;
            Z[0] = P[0] * Math.Cos(phi);
            Z[1] = P[0] * Math.Sin(phi);


            return Z;
        }

        // sinh(komplex)  = result[0]+jresult[1]
        public static double[] getSinh(double[] arg)
        {
            double[] az = new double[2];

            double x = arg[0];
            double y = arg[1];

            az[0] = Math.Sinh(x) * Math.Cos(y);
            az[1] = Math.Cosh(x) * Math.Sin(y);

            return az;



        }

        public static double[] getCosh(double[] arg)
        {
            double[] az = new double[2];

            double x = arg[0];
            double y = arg[1];

            az[0] = Math.Cosh(x) * Math.Cos(y);
            az[1] = Math.Sinh(x) * Math.Sin(y);

            return az;


        }


        /// <summary>
        /// Calculate the Matrix of the Cablemodel in mS
        /// z0...wavefield resistance
        /// db0...attenuation db/100m at f0 
        /// f0...freqency of the db0-value
        /// lg...cablelength
        /// f...measurement-frequency
        ///</summary>
        /// <returns></returns>

        public static double[,] getY(double z0,double k, double db0,double f0,double lg, double f)
        {
            //calculating gamma as a+jb in 1/m (alpha beta)
            //gamma=alpha+j*beta


            double a = db0 * Math.Sqrt(f / f0) /100;
            // a is db0 divided by 100 and scaled with the square root of f/f0, so f and f0 must
            // share a unit. For example, db0 = 10, f0 = 100 and f = 400 give a = 10 · 2 / 100 =
            // 0.2.
            double alpha = 0.115 * a;
            double beta = 2 * Math.PI * f / 300 / k;
            double[] gamma = new double[2];
            // gamma covers the whole length lg, so lg = 0 makes sinh zero and the divisions below
            // produce NaN.
            gamma[0] = alpha * lg;
            gamma[1] = beta * lg;

      
            // y11=g(0)/zo   y12=-1/(zo*g(1))
            // g(0)=cosh(gamma), g(1)=sinh(gamma)
            

            double[] g0 = getCosh(gamma);
            double[] g1 = getSinh(gamma);

            double[] q = divN(g0, g1); //divided by Zo



            double y11re = q[0] / z0;
            double y11im = q[1] / z0;


            double[] la= {-1, 0};
            double[] lb = divN(la,g1); 

            double y12re = lb[0] / z0;
            double y12im = lb[1] / z0;

   
            // Row 0 holds y11 then y12, and row 1 holds y21 then y22, each as a real and imaginary
            // pair. The line is symmetric, so y21 repeats y12 and y22 repeats y11, and the factor
            // 1000 gives millisiemens when z0 is in ohms.
            double[,] Y= new double [2,4];

            Y[0, 0] = y11re * 1000;
            Y[0, 1] = y11im * 1000;
            Y[0, 2] = y12re * 1000;
            Y[0, 3] = y12im * 1000;
            
            Y[1, 0] = y12re * 1000;
            Y[1, 1] = y12im * 1000;
            Y[1, 2] = y11re * 1000;
            Y[1, 3] = y11im * 1000;

            return Y;
        }


        



        /// <summary>
        /// Calculate Input-Impedance of a Cable
        /// terminatet (connected) by a load zl
        /// </summary>
        /// <returns></returns>
        public static double[] getZe(double[] y11,double[] y12, double[] y21, double[] y22, double[] zl)
        {
            // Works in millisiemens like the y arguments. 1/zl is scaled by 1000, so zl = {50, 0}
            // becomes {20, 0}, and the input admittance is divided by 1000 back to siemens before
            // invN turns it into ohms.
            double[] zla = invN(zl);
           
            //y11-y12*y21/(y22+1/zl)
            zla[0] = zla[0] * 1000;
            zla[1] = zla[1] * 1000;

            double[] daX = addN(y22, zla); //(y22+1/zl)
            double[] daB = multN(y12, y21);

            double[] daZ = divN(daB, daX);

            double[] daZZ = subN(y11, daZ);

            daZZ[0] = daZZ[0] / 1000;
            daZZ[1] = daZZ[1] / 1000;



            return invN(daZZ);//result in ohm
        }


        /// <summary>
        /// Calculate the antenna impedance if a cable
        /// connects a generator with the antenna
        /// </summary>
        /// <returns></returns>
        public static double[] getZa(double[] y11, double[] y12, double[] y21, double[] y22, double[] zg)
        {
            double[] zga = invN(zg);

            //(y22-y12*y21/(y22+1/zg))
            zga[0] = zga[0] * 1000;
            zga[1] = zga[1] * 1000;
            double[] daX = addN(y22, zga); //(y22+1/zg)
            double[] daB = multN(y12, y21);
            double[] daZ = divN(daB, daX);


            // Computes y22 − y12·y21/(y22 + 1/zg) in millisiemens, with the same unit scaling as
            // getZe, and returns the impedance seen at port 2 in ohms.
            double[] daZZ = subN(y22, daZ);
            daZZ[0] = daZZ[0] / 1000;
            daZZ[1] = daZZ[1] / 1000;

            return invN(daZZ);
        }


        /// <summary>
        /// Calculate the reflection coefficient according to standard definition
        /// 
        /// rf=(rg-za)/(rg+za)
        /// </summary>
        /// <returns></returns>
        public static double[] getRF(double rg, double[] za)
        {
            double[] daB = new double[2];

            // rg + za forms the divisor and rg − za, with negated imaginary part, the numerator.
            // For example, rg = 50 and za = {150, 0} give -100 / 200 = {-0.5, 0}.
            daB[0] = (rg + za[0]);
            daB[1] = (za[1]);

            return divN(new double[2] { rg - za[0], -za[1] }, daB);
        }
    

        /// <summary>
        /// Calculation of the SWR according the reflection coeffizent rf
        /// </summary>
        /// <returns></returns>
        public static double getSWR(double[] rf)
        {
            double rfAbs = Math.Sqrt(rf[0] * rf[0] + rf[1] * rf[1]);

            // |rf| = 0.5 gives 1.5 / 0.5 = 3. |rf| = 1 gives positive infinity, and |rf| above 1
            // gives a negative value.
            return (1 + rfAbs) / (1 - rfAbs);

        }




        /// <summary>
        /// Calculate the admittance of an impedance z in mS
        /// </summary>
        /// <returns></returns>

        public static double[] sp(double[] z) // returns millisiemens
        {

            double x = z[0];
            double y = z[1];

            // For example, z = {50, 0} gives {20, 0} mS, while z = {0, 0} makes daB zero and both
            // parts NaN.
            double daB = (x * x + y * y);
            double greal = x / daB;
            double gimag = -y / daB;


            return new double[2] { greal * 1000, gimag * 1000 };


        }


        public static double getVp(double[] y11, double[] y12, double [] y21, double[] y22,double[] zg, double[] zl)
        {
            double[] gg = sp(zg);
            double ggx = gg[0];
            double ggy = gg[1];
            double[] gl = sp(zl);
            double glx = gl[0];
            double gly = gl[1];


            double[] ya = new double[2];
            double[] yb = new double[2];

            // ya and yb add the source and load admittances in mS to y11 and y22, and yp is their
            // product minus y12·y21, the determinant of the terminated two-port.
            ya[1] = y11[1] + ggy;
            yb[1] = y22[1] + gly;
            double[] CC = multN(y12, y21);
            yb[0] = y22[0] + glx;
            ya[0] = y11[0] + ggx;
            double[] ypx = multN(ya, yb);

            double[] yp = subN(ypx, CC);

            // Vp = 4·|ggx·y21/yp|²·glx/ggx, where ggx and glx are the real parts of the source and
            // load admittances. A source without a real part makes ggx zero and Vp NaN.
            double[] ypy21 = smultN(y21, ggx);
            double[] dax = divN(ypy21, yp);
            double daz = dax[0] * dax[0] + dax[1] * dax[1];

            double Vp = 4 * daz * glx / ggx;
            return Vp;
        }




       
        
        /// <summary>
        /// Square Root of a imaginary number
        /// z=a+jb
        /// </summary>
        /// <returns></returns>
        public static double [] sqrtN(double[] z)
        {

            double[] daY = new double[2];
            double a = z[0];
            double b = z[1];

            // Zero returns {0, 0} at once. Otherwise y takes the sign of b and x is never
            // negative; for example, {3, 4} gives {2, 1} and {-4, 0} gives {0, 2}.
            if (a == 0 && b == 0) return daY;
            double daR = Math.Sqrt(a * a + b * b);
            double x = Math.Sqrt((daR + a) / 2);
            double y = Math.Sqrt((daR - a) / 2);

            if (b < 0) y = -y;

            daY[0] = x;
            daY[1] = y;

            return daY;

        }

        /// <summary>
        /// Calculate the natural logarithm of a imaginary number
        /// z=a+jb
        /// </summary>
        /// <returns></returns>
        public static double[] lnN(double[] z)
        {
            double[] daY = new double[2];
            double a = z[0];
            double b = z[1];
            double daR = Math.Sqrt(a * a + b * b);
            // Log with base Math.E is the natural log of the magnitude, and Atan2 keeps the angle
            // between -π and π, so {-1, 0} gives {0, π}. A zero input gives negative infinity as
            // the real part.
            double x = Math.Log(daR, Math.E);
            double y = Math.Atan2(b, a);


            daY[0] = x;
            daY[1] = y;

            return daY;
        }
    }
}
