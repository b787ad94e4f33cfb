/*
 * Builds the calculator's key table, in which every entry pairs a physical button with the
 * operation it yields under one combination of prefix flags (mode, inverse, hyperbolic, percent),
 * number base and SD mode. CreateOperationDictionary gets a new list from the private builder and
 * loads each entry into an OperationDictionary. The builder is the one place entries are defined,
 * so adding a key or changing what a state produces means editing it. Many buttons carry several
 * entries, told apart only by the states they require.
 */
using System.Collections.Generic;
using Core.Enums;
using fx995.Enums;

namespace fx995.Models
{

	public class KeyModelGenerator
	{
		/// <summary>
		/// The generator keeps no fields, so one instance can be reused; each call below builds
		/// fresh KeyModel objects rather than sharing earlier ones.
		/// </summary>
		public KeyModelGenerator()
		{
		}

		/// <summary>
		/// OperationDictionaryを生成する。
		/// </summary>
		/// <returns>生成したOperationDictionary</returns>
		public OperationDictionary CreateOperationDictionary()
		{
			var list = CreateKeyModelList();
			// The entry count goes to the OperationDictionary constructor before any entry is
			// added, then the entries are added one by one in list order.
			var result = new OperationDictionary(list.Count);
			foreach (var k in list)
			{
				result.AddKeyModel(k);

			}
			return result;
		}

		/// <summary>
		/// キーが押されたときの挙動を列挙したKeyModelのリストを生成する。
		/// </summary>
		/// <returns>生成したKeyModelのList。KeyModel.Operationとキーの状態で重複は存在しない。</returns>

		List<KeyModel> CreateKeyModelList()
		{
			// 128 is only the list's starting capacity; the list grows past it if more entries are
			// added, so the table has no fixed size.
			var result = new List<KeyModel>(128);
			// ↓↓↓↓↓ ここから ↓↓↓↓↓


			// 0

			result.Add(new KeyModel(Buttons.Num0, Keys.Num0));
			// Each button lists its plain entry first, then the variants reached through a prefix
			// or in another base. An entry with no initializer, like the plain Num0 above, keeps
			// KeyModel's defaults for BaseNumber, SdModeKind and every prefix flag. Truncate needs
			// both the inverse prefix and decimal.
			result.Add(new KeyModel(Buttons.Num0, Keys.Truncate)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// The base-switching mode entries on 0 to 3 set only IsAfterMode, while the mode
			// entries on 4 to 8 and on the period also require decimal.
			result.Add(new KeyModel(Buttons.Num0, Keys.ModeDecimal)
			{
				IsAfterMode = true
			});

			// 1

			result.Add(new KeyModel(Buttons.Num1, Keys.Num1));
			// Constants on 1 to 3 require decimal and the inverse prefix but leave SdModeKind at
			// its default, unlike the constants on 4 to 9, which demand IsNotSd.
			result.Add(new KeyModel(Buttons.Num1, Keys.ConstSpeedOfLight)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num1, Keys.ModeBinary)
			{
				IsAfterMode = true
			});

			// 2

			result.Add(new KeyModel(Buttons.Num2, Keys.Num2)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			// The plain Num2 entry above leaves out binary, whose digits stop at 1; digits 2 to 7
			// accept octal, hexadecimal and decimal, and 8 and 9 drop octal as well, since octal
			// digits stop at 7.
			result.Add(new KeyModel(Buttons.Num2, Keys.ConstPlancksConstant)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num2, Keys.ModeOctal)
			{
				IsAfterMode = true
			});

			// 3

			result.Add(new KeyModel(Buttons.Num3, Keys.Num3)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num3, Keys.ConstGravitationConstant)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num3, Keys.ModeHexa)
			{
				IsAfterMode = true
			});

			// 4

			result.Add(new KeyModel(Buttons.Num4, Keys.Num4)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			// From 4 to 9 the inverse layer is split by SD mode: this constant needs IsNotSd and
			// SdSquareSum below needs IsSd, so button 4 with the inverse prefix maps to one entry
			// in either mode. Removing either SdModeKind would leave two entries with the same
			// button and flags.
			result.Add(new KeyModel(Buttons.Num4, Keys.ConstElementaryCharge)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			result.Add(new KeyModel(Buttons.Num4, Keys.ModeDegree)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});
			// The SD statistics on 4 to 9 set no BaseNumber, while the constants sharing their
			// buttons require decimal.
			result.Add(new KeyModel(Buttons.Num4, Keys.SdSquareSum)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// 5

			result.Add(new KeyModel(Buttons.Num5, Keys.Num5)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.ConstMassOfElectron)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.ModeRadian)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.SdSum)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// 6

			result.Add(new KeyModel(Buttons.Num6, Keys.Num6)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.ConstAtomicWeight)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.ModeGrade)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.SdCount)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// 7

			result.Add(new KeyModel(Buttons.Num7, Keys.Num7)
			{
				BaseNumber = ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.ConstAvogadroConstant)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.ModeFix)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.SdAverage)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// 8

			result.Add(new KeyModel(Buttons.Num8, Keys.Num8)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.ConstBoltzmannsConstant)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.ModeSci)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.SdSigma)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// 9

			result.Add(new KeyModel(Buttons.Num9, Keys.Num9)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal | ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Num9, Keys.ConstStandardVolumeOfIdealGas)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true,
				SdModeKind = SdMode.IsNotSd
			});
			// ModeReset sets no BaseNumber, matching the base-switching modes on 0 to 3 rather
			// than the decimal-only modes on 4 to 8.
			result.Add(new KeyModel(Buttons.Num9, Keys.ModeReset)
			{
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num9, Keys.SdSample)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// .

			result.Add(new KeyModel(Buttons.Period, Keys.Period)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Period, Keys.Random)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// All three period entries (plain, inverse and mode) require decimal, so the period
			// has no entry in binary, octal or hexadecimal.
			result.Add(new KeyModel(Buttons.Period, Keys.ModeSD)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterMode = true
			});

			// EXP

			result.Add(new KeyModel(Buttons.Exp, Keys.Exp)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			// Exp and its inverse ConstPI are both limited to decimal as well.
			result.Add(new KeyModel(Buttons.Exp, Keys.ConstPI)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});


			// ON

			result.Add(new KeyModel(Buttons.On, Keys.On));
			// ON is listed six times with the same operation: once with no prefix and once each
			// for mode, inverse, hyperbolic, inverse with hyperbolic, and percent, so each of
			// these prefix states has an ON entry of its own. None of them set BaseNumber or
			// SdModeKind.
			result.Add(new KeyModel(Buttons.On, Keys.On)
			{
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.On)
			{
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.On)
			{
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.On)
			{
				IsAfterInverse = true,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.On)
			{
				IsAfterPercent = true
			});

			// AC

			result.Add(new KeyModel(Buttons.AllClear, Keys.Ac));
			// Sac exists only for the inverse prefix in SD mode; outside that case AC has just the
			// plain Ac entry.
			result.Add(new KeyModel(Buttons.AllClear, Keys.Sac)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.IsSd
			});

			// CL

			result.Add(new KeyModel(Buttons.Clear, Keys.C));

			// ×

			result.Add(new KeyModel(Buttons.Multiply, Keys.Multiply));
			// The four operators and equals set no BaseNumber in their plain form, but each of
			// their inverse forms requires decimal.
			result.Add(new KeyModel(Buttons.Multiply, Keys.XPowerY)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});

			// ÷

			result.Add(new KeyModel(Buttons.Divide, Keys.Divide));
			result.Add(new KeyModel(Buttons.Divide, Keys.XPowerReciprocalY)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});

			// +

			result.Add(new KeyModel(Buttons.Add, Keys.Add));
			result.Add(new KeyModel(Buttons.Add, Keys.Rectanguler2Polar)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// IsAfterPercent appears only here, on Subtract below and on one ON entry, so percent
			// state yields PercentAdd or PercentSubtract, in decimal only.
			result.Add(new KeyModel(Buttons.Add, Keys.PercentAdd)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterPercent = true
			});

			// -

			result.Add(new KeyModel(Buttons.Subtract, Keys.Subtract));
			result.Add(new KeyModel(Buttons.Subtract, Keys.Polar2Rectanguler)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});

			result.Add(new KeyModel(Buttons.Subtract, Keys.PercentSubtract)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterPercent = true
			});

			// = or %

			result.Add(new KeyModel(Buttons.Equal, Keys.Equal));
			// Percent is reached as the inverse of the equals button, in decimal only.
			result.Add(new KeyModel(Buttons.Equal, Keys.Percent)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});

			// M+ or DT

			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.MemoryPlus)
			{
				SdModeKind = SdMode.IsNotSd
			});
			// The M+ button resolves on two flags: SdModeKind chooses memory versus data entry,
			// and IsAfterInverse chooses MemoryPlus versus MemoryMinus or DataInsert versus
			// DataDelete, giving four entries with four distinct states.
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.MemoryMinus)
			{
				SdModeKind = SdMode.IsNotSd,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.DataInsert)
			{
				SdModeKind = SdMode.IsSd
			});
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.DataDelete)
			{
				SdModeKind = SdMode.IsSd,
				IsAfterInverse = true
			});




			// 	√　

			result.Add(new KeyModel(Buttons.SquareRoot, Keys.SquareRoot)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.SquareRoot, Keys.Power2)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// In binary, octal and hexadecimal, √, log, ln and +/- give And, Or, Xor and Negative
			// instead; their plain and inverse entries stay decimal-only, so the two masks on each
			// of these buttons share no base.
			result.Add(new KeyModel(Buttons.SquareRoot, Keys.And)
			{
				BaseNumber = ModeBaseNumbers.Binary | ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal
			});

			// log

			result.Add(new KeyModel(Buttons.Log, Keys.Log10)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Log, Keys.TenPowerX)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Log, Keys.Or)
			{
				BaseNumber = ModeBaseNumbers.Binary | ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal
			});

			// ln

			result.Add(new KeyModel(Buttons.Ln, Keys.Ln)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Ln, Keys.ePowerX)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Ln, Keys.Xor)
			{
				BaseNumber = ModeBaseNumbers.Binary | ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal
			});

			// a b/c

			result.Add(new KeyModel(Buttons.Fraction, Keys.Fraction)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Fraction, Keys.ImproperFraction)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// Fraction, h.ms, hyp, sin, cos and tan double as the hex digits A to F, each limited
			// to hexadecimal alone.
			result.Add(new KeyModel(Buttons.Fraction, Keys.NumA)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// h.ms

			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.HourMinuteSecond)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.Sixty)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.NumB)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// hyp

			result.Add(new KeyModel(Buttons.Hyperbolic, Keys.NumC)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// sin

			result.Add(new KeyModel(Buttons.Sin, Keys.Sin)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.ArcSin)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			// Sin, cos and tan each get four decimal entries from the two prefix flags: none,
			// inverse, hyperbolic, and both together, which picks the inverse hyperbolic function.
			// The hyp button itself has only the NumC entry above, so no entry in this table maps
			// that button in decimal.
			result.Add(new KeyModel(Buttons.Sin, Keys.Sinh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.ArcSinh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.NumD)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// cos

			result.Add(new KeyModel(Buttons.Cos, Keys.Cos)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.ArcCos)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.Cosh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.ArcCosh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.NumE)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// tan

			result.Add(new KeyModel(Buttons.Tan, Keys.Tan)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.ArcTan)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.Tanh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.ArcTanh)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.NumF)
			{
				BaseNumber = ModeBaseNumbers.Hexadecimal
			});

			// +/-　or @

			result.Add(new KeyModel(Buttons.SignChange, Keys.SignChange)
			{
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.SignChange, Keys.CubeRoot)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.SignChange, Keys.Negative)
			{
				BaseNumber = ModeBaseNumbers.Binary | ModeBaseNumbers.Octal | ModeBaseNumbers.Hexadecimal
			});

			// x2Y

			result.Add(new KeyModel(Buttons.X2Y, Keys.X2Y)
			{

			});
			// The empty initializer on plain X2Y above sets nothing, the same as an entry without
			// braces; neither X2Y nor X2M sets a BaseNumber.
			result.Add(new KeyModel(Buttons.X2Y, Keys.X2M)
			{
				IsAfterInverse = true
			});

			// Bracket

			result.Add(new KeyModel(Buttons.KakkoOpen, Keys.KakkoOpen)
			{

			});
			// In their plain form the brackets are like X2Y, while Permutation and Combination
			// need the inverse prefix and decimal.
			result.Add(new KeyModel(Buttons.KakkoOpen, Keys.Permutation)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.KakkoClose, Keys.KakkoClose)
			{

			});
			result.Add(new KeyModel(Buttons.KakkoClose, Keys.Combination)
			{
				BaseNumber = ModeBaseNumbers.Decimal,
				IsAfterInverse = true
			});

			// memory

			result.Add(new KeyModel(Buttons.MemoryIn, Keys.MemoryIn)
			{

			});
			// Property order inside an object initializer does not matter, so this entry requires
			// the same state as one written with BaseNumber first.
			result.Add(new KeyModel(Buttons.MemoryIn, Keys.Reciprocal)
			{
				IsAfterInverse = true,
				BaseNumber = ModeBaseNumbers.Decimal
			});
			result.Add(new KeyModel(Buttons.MemoryRecall, Keys.MemoryRecall)
			{

			});
			// Factorial is the last entry; the list is returned whole, with no sorting and no
			// check for repeated states.
			result.Add(new KeyModel(Buttons.MemoryRecall, Keys.Factorial)
			{
				IsAfterInverse = true,
				BaseNumber = ModeBaseNumbers.Decimal
			});

			//↑↑↑↑↑ ここまで ↑↑↑↑↑

			return result;
		}
	}
}
