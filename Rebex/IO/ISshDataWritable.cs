namespace Rebex.IO
{
    internal interface ISshDataWritable
    {
        void WriteTo(SshDataBuffer D);
    }
}
