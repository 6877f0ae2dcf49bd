namespace Qualero.LineGene.Models
{
    public interface IAppDebuger
    {
        void Out(string message);
        void Out(string format, params object[] args);

    }
}
