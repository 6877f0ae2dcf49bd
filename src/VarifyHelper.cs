using System;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 参数校验帮助类
	/// </summary>
	public static class VarifyHelper
	{
		/// <summary>
		/// 断言参数不为null，为null时引发ArgumentNullException
		/// </summary>
		/// <param name="value">参数值</param>
		/// <param name="name">参数名</param>
		public static void AssertNotNull(object value, string name)
		{
			// name becomes the exception's ParamName, so pass the argument's own name.
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
		}
	}
}
