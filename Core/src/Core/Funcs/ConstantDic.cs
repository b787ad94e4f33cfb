/*
 * Holds a fixed table of physical and mathematical constants keyed by calculator key. The table is
 * built on first use, and a lookup returns the stored double, or null when the key has no entry.
 */
using Core.Enums;
using System;
using System.Collections.Generic;

namespace Core.Funcs
{
    public static class ConstantDic
    {
        /// <summary>
        /// Lazy defers building the table until the first GetConstantValue call, and its default
        /// thread-safety mode builds it only once even when the first calls run concurrently.
        /// </summary>
        private static Lazy<Dictionary<Keys, double>> _const = new Lazy<Dictionary<Keys, double>>(() =>
        {
            var c = new Dictionary<Keys, double>(10);
            c.Add(Keys.ConstSpeedOfLight, 299792458);
            c.Add(Keys.ConstPlancksConstant, 6.62607004E-34);
            c.Add(Keys.ConstGravitationConstant, 6.67408E-11);
            c.Add(Keys.ConstElementaryCharge, 1.60217662E-19);
            c.Add(Keys.ConstMassOfElectron, 9.10938356E-31);
            c.Add(Keys.ConstAtomicWeight, 1.6605402E-27);
            c.Add(Keys.ConstAvogadroConstant, 6.02214086E+23);
            c.Add(Keys.ConstBoltzmannsConstant, 1.38064852E-23);
            c.Add(Keys.ConstStandardVolumeOfIdealGas, 0.02478959827);
            c.Add(Keys.ConstPI, Math.PI);
            return c;
        });

        public static Double? GetConstantValue(Keys key)
        {
            // Keys that are not constants give null rather than an exception, so callers must
            // check HasValue before using the result.
            if (_const.Value.TryGetValue(key, out var value))
            {
                return value;
            }
            else
            {
                return null;
            }
        }
    }
}
