using System;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// CES程序模型调试接口
	/// </summary>
	public interface IAppDebuger
	{
		/// <summary>
		/// 输出debug信息
		/// </summary>
		/// <param name="message">要输出的信息</param>
		void Out(String message);
	
		/// <summary>
		/// 输出debug信息
		/// </summary>
		/// <param name="format">消息格式</param>
		/// <param name="args">消息参数</param>
		void Out(String format, params object[] args);

	}

	/// <summary>
	/// CES程序模型调试工具类
	/// </summary>
	public static class AppDebuger
	{
		private static IAppDebuger _debug;

		/// <summary>
		/// 获取或设置调试接口
		/// </summary>
		public static IAppDebuger Debug
		{
			get
			{
				// Setting Debug to null is allowed: the next read creates a fresh do-nothing
				// debugger, so callers never need a null check before calling Out.
				if (_debug == null)
				{
					_debug = new DefaultModelDebuger();
				}

				return _debug;
			}
			set
			{
				_debug = value;	
			}
		}

		/// <summary>
		/// 默认调试实现，本实现不做任何事情
		/// </summary>
		class DefaultModelDebuger : IAppDebuger
		{
			#region IAppDebuger Members

			/// <summary>
			/// Discards everything; used whenever no debugger has been assigned.
			/// </summary>
			public void Out(string message)
			{
				//空实现
			}

			public void Out(string format, params object[] args)
			{
				//空实现
			}

			#endregion
		}
	}
}
