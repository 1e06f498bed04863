// Stand-in for the outside Aprocess library, which no registry serves. It holds only what
// JALRERIX.CF.ShareMem calls and shares memory for real through System.IO.MemoryMappedFiles. .NET
// on Linux has no named maps, so it maps a file named after the share name in the temporary
// folder, which every process that opens the same name shares; the file is sparse, so a large
// size costs only the pages written.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Aprocess
{
    /// <summary>
    /// A named block of shared memory holding the bytes last written: a 4-byte length, then the
    /// bytes.
    /// </summary>
    public class ShareOperation : IDisposable
    {
        private readonly MemoryMappedFile _file;
        private readonly MemoryMappedViewAccessor _view;

        public ShareOperation(string name, long size)
        {
            string path = Path.Combine(Path.GetTempPath(), string.Join("_", name.Split(Path.GetInvalidFileNameChars())));
            var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (stream.Length < size)
            {
                stream.SetLength(size);
            }
            _file = MemoryMappedFile.CreateFromFile(stream, null, size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
            _view = _file.CreateViewAccessor(0, size);
        }

        public void Write(byte[] data)
        {
            _view.WriteArray(sizeof(int), data, 0, data.Length);
            _view.Write(0, data.Length);
        }

        public byte[] Read()
        {
            byte[] data = new byte[_view.ReadInt32(0)];
            _view.ReadArray(sizeof(int), data, 0, data.Length);
            return data;
        }

        public void Dispose()
        {
            _view.Dispose();
            _file.Dispose();
        }
    }
}
