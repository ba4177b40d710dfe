/*
 * Spells a whole number as uppercase Spanish words without accents. Convert takes the billion
 * (10^12), million and thousand groups from the top, recursing for the billion and million counts,
 * and passes each value below 1000 to ConvertirGrupo, which builds hundreds, tens and units from
 * the lookup tables.
 */
using System;

namespace TicketPOS
{
    public static class NumberToText
    {
        /// <summary>
        /// Index 1 holds the short form "UN", so 21 reads VEINTIUN and 1,000,000 reads UN MILLON;
        /// index 0 is empty so a zero digit adds nothing.
        /// </summary>
        private static readonly string[] unidades = { "", "UN", "DOS", "TRES", "CUATRO", "CINCO", "SEIS", "SIETE", "OCHO", "NUEVE" };
        /// <summary>
        /// Slots 0 and 1 stay empty because tens below 20 come from unidades and especiales
        /// instead.
        /// </summary>
        private static readonly string[] decenas = { "", "", "VEINTE", "TREINTA", "CUARENTA", "CINCUENTA", "SESENTA", "SETENTA", "OCHENTA", "NOVENTA" };
        private static readonly string[] especiales = { "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISEIS", "DIECISIETE", "DIECIOCHO", "DIECINUEVE" };
        private static readonly string[] centenas = { "", "CIENTO", "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS" };

        /// <summary>
        /// Splits the number into billion, million and thousand groups. Only the thousand group
        /// stays below 1000; the million and billion groups are spelled as whole numbers, so
        /// 1,000,000,000 gives "MIL MILLONES". Example: 1,250,100 gives "UN MILLON DOSCIENTOS
        /// CINCUENTA MIL CIEN".
        /// </summary>
        public static string Convert(long numero)
        {
            if (numero == 0) return "CERO";
            if (numero < 0) return "MENOS " + Convert(-numero);

            string res = "";

            // Uses the long scale, so a BILLON is a million millions.
            if (numero >= 1000000000000)
            {
                long b = numero / 1000000000000;
                res += Convert(b) + (b == 1 ? " BILLON " : " BILLONES ");
                numero %= 1000000000000;
            }
            if (numero >= 1000000)
            {
                long m = numero / 1000000;
                res += Convert(m) + (m == 1 ? " MILLON " : " MILLONES ");
                numero %= 1000000;
            }
            if (numero >= 1000)
            {
                long mil = numero / 1000;
                // A single thousand is written MIL rather than UN MIL, while 21,000 gives VEINTIUN
                // MIL.
                if (mil == 1) res += "MIL ";
                else res += ConvertirGrupo((int)mil) + " MIL ";
                numero %= 1000;
            }
            if (numero > 0)
            {
                if (numero == 100) res += "CIEN";
                else res += ConvertirGrupo((int)numero);
            }

            return res.Trim();
        }

        /// <summary>
        /// Callers pass only 0 to 999, which keeps c a valid centenas index.
        /// </summary>
        private static string ConvertirGrupo(int numero)
        {
            if (numero == 0) return "";

            string res = "";
            int c = numero / 100;
            int r = numero % 100;

            if (c > 0)
            {
                if (numero == 100) return "CIEN";
                res = centenas[c] + " ";
            }

            if (r >= 10 && r < 20) res += especiales[r - 10];
            else
            {
                int d = r / 10;
                int u = r % 10;
                if (d > 0)
                {
                    // 21 to 29 are fused into one word, so 25 gives VEINTICINCO; exactly 20 falls
                    // through to VEINTE.
                    if (d == 2 && u > 0) res += "VEINTI" + unidades[u];
                    else
                    {
                        res += decenas[d];
                        if (u > 0) res += " Y " + unidades[u];
                    }
                }
                else if (u > 0) res += unidades[u];
            }
            return res.Trim(); // Trim final
        }
    }
}
