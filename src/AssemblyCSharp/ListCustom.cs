using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The custom type opens a scene of its own (ScrollControllerBase), so it lists nothing.
	/// </summary>
	public class ListCustom : List
	{
		public ListCustom(){
		}
	}
}
