/*
 * Checks the cable calculators CK, CYP and CSP against a lossless 50 Ω quarter-wave line at 100
 * MHz, where hand values are easy: a 100 Ω load shows 25 Ω and a reflection of magnitude 1/3. CK
 * and CSP share one Y matrix from CK.getY. CYP builds its own line with calcCable. It is then fed
 * zg and zl and queried in a fixed order. Settings persistence and complex helpers are tested too.
 */
using System;
using System.Collections;
using System.IO;
using System.Numerics;
using System.Runtime.Serialization;
using Xunit;

namespace NanoVNA_Leitung.Tests
{
    // CYP and CSP keep shared static state, so all their tests stay in this one class and run in turn.
    public class JobTests
    {
        // A λ/4 line of 50 Ω at 100 MHz, VF 0.66, lossless; CK takes c = 300.
        const double LgCK = 300.0 / 100 * 0.66 / 4;
        const double LgCYP = 299.792458 / 100 * 0.66 / 4;

        /// <summary>
        /// Splits the 2×4 array into the pairs y11, y12, y21 and y22, each as {real, imaginary}.
        /// Row 0 holds y11 then y12, and row 1 holds y21 then y22.
        /// </summary>
        static double[][] Split(double[,] y) =>
            new[] { new[] { y[0, 0], y[0, 1] }, new[] { y[0, 2], y[0, 3] }, new[] { y[1, 0], y[1, 1] }, new[] { y[1, 2], y[1, 3] } };

        /// <summary>
        /// With VF 0.66 the wavelength is 3 m × 0.66 = 1.98 m, so the line is 0.495 m long.
        /// </summary>
        static double[][] QuarterWave() => Split(CK.getY(50, 0.66, 0, 100, LgCK, 100));

        // The same line through CYP, which keeps y11 and y21 as its state for the calls after it.
        static double[] QuarterWaveCYP() => CYP.calcCable(50, 0.66, 0, LgCYP, 100);

        /// <summary>
        /// Compares values rounded to the given number of decimal places.
        /// </summary>
        static void Near(double expected, double actual, int digits = 3) => Assert.Equal(expected, actual, digits);

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            // The temp file is deleted in finally, so a failed assertion leaves no file behind.
            string path = Path.GetTempFileName();
            try
            {
                var c = new CConfig { Z = "50", VF = "0.66", db100 = "5", xl = "-10" };
                CPersistenz.saveObject(c, path);
                var back = (CConfig)CPersistenz.loadObject(path);
                Assert.Equal(new[] { "50", "0.66", "5", "-10" }, new[] { back.Z, back.VF, back.db100, back.xl });

                // Stores other serializable types in the file, and loadObject must refuse each one
                // by type.
                foreach (object foreign in new object[] { new ArrayList(), new Version(1, 2) })
                {
                    CPersistenz.saveObject(foreign, path);
                    var e = Assert.Throws<SerializationException>(() => CPersistenz.loadObject(path));
                    Assert.StartsWith("Unzulässiger Typ: ", e.Message);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CableModelGivesYParametersInMilliSiemens()
        {
            double[][] y = QuarterWave();
            Near(0, y[0][0]); Near(0, y[0][1]);
            // For a lossless λ/4 line y11 is 0 and y12 is 1/50 S = 20 mS, all imaginary.
            Near(0, y[1][0]); Near(20, y[1][1]);
            // y12 equals y21 and y11 equals y22, so the line is reciprocal and symmetric.
            Assert.Equal(y[1], y[2]);
            Assert.Equal(y[0], y[3]);

            double[] c = QuarterWaveCYP();
            Near(0, c[0]); Near(0, c[1]); Near(0, c[2]); Near(20, c[3]);
        }

        [Fact]
        public void InputImpedanceOfALoadedCable()
        {
            double[][] y = QuarterWave();
            double[] zl = { 100, 0 };
            // A quarter-wave transformer gives Zin = Z0²/ZL = 2500/100 = 25 Ω.
            double[] ck = CK.getZe(y[0], y[1], y[2], y[3], zl);
            Near(25, ck[0]); Near(0, ck[1]);

            // Called only for its side effect: it sets CYP's line state before zl is set and getZe
            // runs.
            QuarterWaveCYP();
            CYP.zl = new Complex(100, 0);
            Near(25, CYP.getZe().Real);

            // Sets CSP's shared state, which the CSP.getZe call below reads.
            CSP.getSp(y[0], y[1], y[2], y[3]);
            double[] csp = CSP.getZe(zl);
            Near(25, csp[0]); Near(0, csp[1]);
        }

        [Fact]
        public void ImpedanceSeenFromTheFarEnd()
        {
            double[][] y = QuarterWave();
            double[] zg = { 100, 0 };
            Near(25, CK.getZa(y[0], y[1], y[2], y[3], zg)[0]);

            QuarterWaveCYP();
            CYP.zg = new Complex(50, 0);
            // 2500/50 = 50 Ω, so a matched generator is seen unchanged.
            Near(50, CYP.getZa().Real);

            CSP.getSp(y[0], y[1], y[2], y[3]);
            Near(25, CSP.getZa(zg)[0]);
        }

        [Fact]
        public void ReflectionSwrAndMatchingFactor()
        {
            // (25 − 50)/(25 + 50) has magnitude 1/3, and SWR = (1 + 1/3)/(1 − 1/3) = 2.
            double[] rf = CK.getRF(50, new double[] { 25, 0 });
            Near(1.0 / 3, rf[0]);
            Near(2, CK.getSWR(rf));

            QuarterWaveCYP();
            CYP.zg = new Complex(50, 0);
            CYP.zl = new Complex(100, 0);
            // The test runs getZe and getZa before the reflection and matching getters below.
            CYP.getZe();
            CYP.getZa();
            Near(1.0 / 3, CYP.getRFe().Magnitude);
            Near(2, CYP.getSWR(CYP.getRFe()));
            // 1 − (1/3)² = 8/9 ≈ 0.889 is the fraction of power that is not reflected.
            Near(0.889, CYP.getSWRe());
            Near(0.889, CYP.getSWRa());
            Near(1.0 / 3, CYP.getRFa().Magnitude);

            double[][] y = QuarterWave();
            CSP.getSp(y[0], y[1], y[2], y[3]);
            double[] rfe = CSP.getRFe(new double[] { 100, 0 });
            // 25 Ω against 50 Ω gives −1/3, so the sign of the reflection is kept here.
            Near(-1.0 / 3, rfe[0]);
            Near(2, CSP.getSWR(rfe));
            Near(1.0 / 3, CSP.getRFe_(new double[] { 50, 0 }, new double[] { 100, 0 })[0]);
            // The far end sees 50 Ω from a 50 Ω source, so it has no reflection.
            Near(0, CSP.getRFa(new double[] { 50, 0 })[0]);

            double[] conj = CSP.getRF_(new double[] { 50, 25 }, new double[] { 50, -25 });
            // A load that is the conjugate of the source reflects nothing, and the third value is
            // 1.
            Near(0, conj[0]); Near(0, conj[1]); Near(1, conj[2]);
        }

        [Fact]
        public void PowerTransferThroughTheCable()
        {
            double[][] y = QuarterWave();
            double[] zg = { 50, 0 };
            Near(1, CK.getVp(y[0], y[1], y[2], y[3], zg, new double[] { 50, 0 }));
            // A 100 Ω load passes 8/9 of the power, the same factor as above.
            Near(0.889, CK.getVp(y[0], y[1], y[2], y[3], zg, new double[] { 100, 0 }));

            QuarterWaveCYP();
            CYP.zg = new Complex(50, 0);
            CYP.zl = new Complex(100, 0);
            // Run before getVp so that CYP's state is set for it.
            CYP.getVu();
            Near(0.889, CYP.getVp());

            CSP.getSp(y[0], y[1], y[2], y[3]);
            Near(0.889, CSP.getS21b(zg, new double[] { 100, 0 })[2]);
        }

        [Fact]
        public void SParametersAndTheirDisplay()
        {
            double[][] y = QuarterWave();
            double[][] s = Split(CSP.getSp(y[0], y[1], y[2], y[3]));
            Near(0, s[0][0]); Near(0, s[0][1]);
            // S21 = −j for a λ/4 line, which is magnitude 1 at −90°.
            Near(0, s[2][0]); Near(-1, s[2][1]);
            Assert.Equal(s[2], s[1]);
            Near(-90, CSP.getDbPhi(s[2])[1]);

            double[] dbPhi = CSP.getDbPhi(new double[] { 0.5, 0 });
            // 20·log10(0.5) ≈ −6.02 dB.
            Near(-6.02, dbPhi[0], 2); Near(0, dbPhi[1]);
            // 50·(1 + 1/3)/(1 − 1/3) = 100 Ω.
            Near(100, CSP.getZ(new double[] { 1.0 / 3, 0 })[0]);
        }

        [Fact]
        public void CableDataFromAMeasurement()
        {
            // Builds a 75 Ω, VF 0.8 line, and extrCableDat must recover those values from S11 and
            // S21 alone.
            double[][] y = Split(CK.getY(75, 0.8, 10, 50, 1, 50));
            double[][] s = Split(CSP.getSp(y[0], y[1], y[2], y[3]));
            double[] d = CSP.extrCableDat(s[0], s[2], 1, 50);
            Near(75, d[0]); Near(0, d[1]);
            Near(0.0999, d[2], 4);
            Near(75, d[3]);
            Near(0.8, d[4]);
        }

        [Fact]
        public void CableLossAndSwrAtTheAntenna()
        {
            // −10·log10(0.5) ≈ 3.01 dB.
            Near(3.01, CSP.CalcCableLoss(Complex.Zero, new Complex(Math.Sqrt(0.5), 0)), 2);
            Near(2.78, CSP.getSWRL(2, 5, 100, 30, 100), 2);
        }

        [Fact]
        public void ComplexHelpers()
        {
            Assert.Equal(new double[] { 50, 0 }, CK.parN(new double[] { 100, 0 }, new double[] { 100, 0 }));
            double[] p = CK.pol_kart(new double[] { 2, 90 });
            Near(0, p[0]); Near(2, p[1]);
            Assert.Equal(new double[] { -5, 10 }, CK.multN(new double[] { 1, 2 }, new double[] { 3, 4 }));
            Assert.Equal(new double[] { 1, 2 }, CK.divN(new double[] { -5, 10 }, new double[] { 3, 4 }));
            // A negative real number gives the positive imaginary root: √−4 = 2j.
            Assert.Equal(new double[] { 0, 2 }, CK.sqrtN(new double[] { -4, 0 }));
            // √(−2j) = 1 − j, because (1 − j)² = −2j.
            Assert.Equal(new double[] { 1, -1 }, CK.sqrtN(new double[] { 0, -2 }));
            // Zero gives zero rather than NaN.
            Assert.Equal(new double[] { 0, 0 }, CK.sqrtN(new double[] { 0, 0 }));
            double[] ln = CK.lnN(new double[] { -1, 0 });
            // ln(−1) = jπ, which is the principal branch.
            Near(0, ln[0]); Near(Math.PI, ln[1]);
        }
    }
}
