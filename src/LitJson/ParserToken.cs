using System;

namespace LitJson
{
	/// <summary>
	/// Every value starts above Char.MaxValue, so a token stored as an int never equals a character
	/// code. For example, None is 65535 + 1 = 65536.
	/// </summary>
	internal enum ParserToken {
		// Lexer tokens (see section A.1.1. of the manual)
		None       = System.Char.MaxValue + 1,
		Number     = System.Char.MaxValue + 2,
		True       = System.Char.MaxValue + 3,
		False      = System.Char.MaxValue + 4,
		Null       = System.Char.MaxValue + 5,
		CharSeq    = System.Char.MaxValue + 6,
		Char       = System.Char.MaxValue + 7,
		Text       = System.Char.MaxValue + 8,
		
		// Parser Rules (see section A.1.2. of the manual)
        Object      = System.Char.MaxValue + 9,
        ObjectPrime = System.Char.MaxValue + 10,
        Pair        = System.Char.MaxValue + 11,
        PairRest    = System.Char.MaxValue + 12,

        Array       = System.Char.MaxValue + 13,
        ArrayPrime  = System.Char.MaxValue + 14,
        Value       = System.Char.MaxValue + 15,
        ValueRest   = System.Char.MaxValue + 16,
        String      = System.Char.MaxValue + 17,
		
		// End of input
		End = System.Char.MaxValue + 18,
		
		// The empy rule
		Epsilon = System.Char.MaxValue + 19
   }
}
