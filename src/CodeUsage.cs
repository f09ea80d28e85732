/*
 * Records what one piece of generated code needs: a list of declaration statements plus feature
 * flags that all start false. The Delphi generator reads Declares to build var sections and
 * ToFixed to emit a helper.
 */
using System;

namespace Flowgorithm
{
	public class CodeUsage
	{
		public Stm.StatementList Declares;
		public bool Input;
		public bool Output;
		public bool Array;
		public bool Char;
		public bool Sign;
		public bool Random;
		public bool Pi;
		public bool ArcCos;
		public bool ArcSin;
		public bool Log10;
		public bool ToFixed;
		public bool ToStringFn;

		public CodeUsage()
		{
			Declares=new Flowgorithm.Stm.StatementList();
			Input=false;
			Output=false;
			Array=false;
			Char=false;
			Sign=false;
			Random=false;
			Pi=false;
			ArcCos=false;
			ArcSin=false;
			Log10=false;
			ToFixed=false;
			ToStringFn=false;
		}
	}
}
