using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Qualero.LineGene.Commons.Log
{
    /// <summary>
    /// 日志记录器
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// 记录器名称（所属类的全名）
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// 日志记录器管理
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// 获取以调用者所在类命名的日志记录器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            return new Logger(new StackFrame(1, false).GetMethod().DeclaringType.FullName);
        }

        private class Logger : ILogger
        {
            public Logger(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }
    }
}
