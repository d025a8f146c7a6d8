namespace Rebex.IO
{
    internal interface SK
    {
        void MW(ZK D);
    }
}
