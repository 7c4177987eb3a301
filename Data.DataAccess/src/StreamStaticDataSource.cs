/*
 * Adapts a stream to SharpZipLib's IStaticDataSource so ZipFile.Add can read entry data from it;
 * GetSource returns that same stream.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Data.DataAccess
{
    public class StreamStaticDataSource : IStaticDataSource
    {
        private Stream _stream;
        public StreamStaticDataSource(Stream stream)
        {
            _stream = stream;
        }

        #region IStaticDataSource 成员

        public Stream GetSource()
        {
            return _stream;
        }

        #endregion
    }
}
