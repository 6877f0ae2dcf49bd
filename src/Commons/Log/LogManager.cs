namespace Qualero.LineGene.Commons.Log
{
    /// <summary>
    /// 日志记录器
    /// </summary>
    public interface ILogger
    {
    }

    /// <summary>
    /// 日志记录器管理
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// 获取调用者所在类的日志记录器
        /// </summary>
        public static ILogger GetCurrentClassLogger()
        {
            return new Logger();
        }

        private class Logger : ILogger
        {
        }
    }
}
