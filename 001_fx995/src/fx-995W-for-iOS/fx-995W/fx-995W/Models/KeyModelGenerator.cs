using System.Collections.Generic;
using Core.Enums;
using fx995.Enums;

namespace fx995.Models
{

	public class KeyModelGenerator
	{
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
			var result = new List<KeyModel>(128);
			// ↓↓↓↓↓ ここから ↓↓↓↓↓


			// 0

			result.Add(new KeyModel(Buttons.Num0, Keys.N0));
			result.Add(new KeyModel(Buttons.Num0, Keys.ENG)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num0, Keys.M)
			{
				IsAfterMode = true
			});

			// 1

			result.Add(new KeyModel(Buttons.Num1, Keys.N1));
			result.Add(new KeyModel(Buttons.Num1, Keys.B)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num1, Keys.OCT)
			{
				IsAfterMode = true
			});

			// 2

			result.Add(new KeyModel(Buttons.Num2, Keys.N2)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num2, Keys.C)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num2, Keys.DEC)
			{
				IsAfterMode = true
			});

			// 3

			result.Add(new KeyModel(Buttons.Num3, Keys.N3)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num3, Keys.D)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Num3, Keys.HEX)
			{
				IsAfterMode = true
			});

			// 4

			result.Add(new KeyModel(Buttons.Num4, Keys.N4)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num4, Keys.E)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num4, Keys.FE)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num4, Keys.SUnS)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// 5

			result.Add(new KeyModel(Buttons.Num5, Keys.N5)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.F)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.BIN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num5, Keys.SUn_1S)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// 6

			result.Add(new KeyModel(Buttons.Num6, Keys.N6)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.MIN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.ABC)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num6, Keys.SX2Yn)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// 7

			result.Add(new KeyModel(Buttons.Num7, Keys.N7)
			{
				BaseNumber = ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.HR)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.WORD)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num7, Keys.n_1S)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// 8

			result.Add(new KeyModel(Buttons.Num8, Keys.N8)
			{
				BaseNumber = ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.LOG)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.NOT)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num8, Keys.n)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// 9

			result.Add(new KeyModel(Buttons.Num9, Keys.N9)
			{
				BaseNumber = ModeBaseNumbers.Base10 | ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Num9, Keys.LN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true,
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.Num9, Keys.NORM)
			{
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.Num9, Keys.n_1)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// .

			result.Add(new KeyModel(Buttons.Period, Keys.V)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Period, Keys.XNOR)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Period, Keys.h)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterMode = true
			});

			// EXP

			result.Add(new KeyModel(Buttons.Exp, Keys.W)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Exp, Keys.OR)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});


			// ON

			result.Add(new KeyModel(Buttons.On, Keys.ON));
			result.Add(new KeyModel(Buttons.On, Keys.ON)
			{
				IsAfterMode = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.ON)
			{
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.ON)
			{
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.ON)
			{
				IsAfterInverse = true,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.On, Keys.ON)
			{
				IsAfterPercent = true
			});

			// AC

			result.Add(new KeyModel(Buttons.AllClear, Keys.AC));
			result.Add(new KeyModel(Buttons.AllClear, Keys.CA)
			{
				IsAfterInverse = true,
				SdModeKind = SdMode.Sd
			});

			// CL

			result.Add(new KeyModel(Buttons.Clear, Keys.CL));

			// ×

			result.Add(new KeyModel(Buttons.Multiply, Keys.Multiply));
			result.Add(new KeyModel(Buttons.Multiply, Keys.nPr)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});

			// ÷

			result.Add(new KeyModel(Buttons.Divide, Keys.Divide));
			result.Add(new KeyModel(Buttons.Divide, Keys.nCr)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});

			// +

			result.Add(new KeyModel(Buttons.Add, Keys.Add));
			result.Add(new KeyModel(Buttons.Add, Keys.LsH)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Add, Keys.AND)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterPercent = true
			});

			// -

			result.Add(new KeyModel(Buttons.Subtract, Keys.Subtract));
			result.Add(new KeyModel(Buttons.Subtract, Keys.LSL)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});

			result.Add(new KeyModel(Buttons.Subtract, Keys.XOR)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterPercent = true
			});

			// = or %

			result.Add(new KeyModel(Buttons.Equal, Keys.Equal));
			result.Add(new KeyModel(Buttons.Equal, Keys.Mod)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});

			// M+ or DT

			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.DT)
			{
				SdModeKind = SdMode.SdX2Y
			});
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.RND)
			{
				SdModeKind = SdMode.SdX2Y,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.MPlus)
			{
				SdModeKind = SdMode.Sd
			});
			result.Add(new KeyModel(Buttons.MemoryPlus, Keys.MMinus)
			{
				SdModeKind = SdMode.Sd,
				IsAfterInverse = true
			});




			// 	√　

			result.Add(new KeyModel(Buttons.SquareRoot, Keys.SquareRoot)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.SquareRoot, Keys.Pow)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.SquareRoot, Keys.DATE)
			{
				BaseNumber = ModeBaseNumbers.Base2 | ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10
			});

			// log

			result.Add(new KeyModel(Buttons.Log, Keys.Log)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Log, Keys.TenPow)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Log, Keys.DOW)
			{
				BaseNumber = ModeBaseNumbers.Base2 | ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10
			});

			// ln

			result.Add(new KeyModel(Buttons.Ln, Keys.Ln)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Ln, Keys.EPow)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Ln, Keys.TAX)
			{
				BaseNumber = ModeBaseNumbers.Base2 | ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10
			});

			// a b/c

			result.Add(new KeyModel(Buttons.Fraction, Keys.AbC)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Fraction, Keys.FMAbC)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Fraction, Keys.OFF)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// h.ms

			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.Dot_MS)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.Dot_MSN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.HourMinuteSecond, Keys.BEG)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// hyp

			result.Add(new KeyModel(Buttons.Hyperbolic, Keys.HYP)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// sin

			result.Add(new KeyModel(Buttons.Sin, Keys.sin)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.SinN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.sinh)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.SinhN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Sin, Keys.SIN)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// cos

			result.Add(new KeyModel(Buttons.Cos, Keys.cos)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.CosN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.cosh)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.CoshN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Cos, Keys.COS)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// tan

			result.Add(new KeyModel(Buttons.Tan, Keys.tan)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.TanN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.tanh)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.TanhN)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterHyperbolic = true,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.Tan, Keys.TAN)
			{
				BaseNumber = ModeBaseNumbers.Base10
			});

			// +/-　or @

			result.Add(new KeyModel(Buttons.SignChange, Keys.NEG)
			{
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.SignChange, Keys.MOD)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.SignChange, Keys.At)
			{
				BaseNumber = ModeBaseNumbers.Base2 | ModeBaseNumbers.Base8 | ModeBaseNumbers.Base10
			});

			// x2Y

			result.Add(new KeyModel(Buttons.X2Y, Keys.X2)
			{

			});
			result.Add(new KeyModel(Buttons.X2Y, Keys.Y2)
			{
				IsAfterInverse = true
			});

			// Bracket

			result.Add(new KeyModel(Buttons.KakkoOpen, Keys.BracketOpen)
			{

			});
			result.Add(new KeyModel(Buttons.KakkoOpen, Keys.ASC)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});
			result.Add(new KeyModel(Buttons.KakkoClose, Keys.BracketClose)
			{

			});
			result.Add(new KeyModel(Buttons.KakkoClose, Keys.CHR)
			{
				BaseNumber = ModeBaseNumbers.Base16,
				IsAfterInverse = true
			});

			// memory

			result.Add(new KeyModel(Buttons.MemoryIn, Keys.SToMe)
			{

			});
			result.Add(new KeyModel(Buttons.MemoryIn, Keys.iF)
			{
				IsAfterInverse = true,
				BaseNumber = ModeBaseNumbers.Base16
			});
			result.Add(new KeyModel(Buttons.MemoryRecall, Keys.MeToS)
			{

			});
			result.Add(new KeyModel(Buttons.MemoryRecall, Keys.TrunC)
			{
				IsAfterInverse = true,
				BaseNumber = ModeBaseNumbers.Base16
			});

			//↑↑↑↑↑ ここまで ↑↑↑↑↑

			return result;
		}
	}
}
