using System;

namespace NanoVNA_Leitung.Example
{
    /// <summary>
    /// The library's start: the licence check first, then one cable from data-sheet values.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            if (!CCommon.setJWD())
            {
                Console.WriteLine("Lizenz abgelehnt: Form1.jwd passt nicht zu diesem Laufwerk.");
                return 1;
            }

            // 50 Ω cable, VF 0.66, 5 dB/100 m at 100 MHz, 10 m long, at 100 MHz, ended by 100 Ω.
            double[,] y = CK.getY(50, 0.66, 5, 100, 10, 100);
            double[] y11 = { y[0, 0], y[0, 1] }, y12 = { y[0, 2], y[0, 3] };
            double[] y21 = { y[1, 0], y[1, 1] }, y22 = { y[1, 2], y[1, 3] };
            double[] ze = CK.getZe(y11, y12, y21, y22, new double[] { 100, 0 });
            double swr = CK.getSWR(CK.getRF(50, ze));
            Console.WriteLine("Ze = {0:F2} {1:+;-}j{2:F2} Ohm, SWR = {3:F3}", ze[0], ze[1], Math.Abs(ze[1]), swr);
            return 0;
        }
    }
}
