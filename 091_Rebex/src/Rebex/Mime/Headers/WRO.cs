namespace Rebex.Mime.Headers
{
    internal interface WRO
    {
        long TU
        {
            get;
        }

        bool QU
        {
            get;
            set;
        }
    }
}
