// Stand-in for a PELT gauge (a device): the gauge's storage as its FTP server shows it. Names are
// matched without regard to case, as on the gauge (the project's code spells both "settings" and
// "Settings"), and the Upgrade folder is shown to the privileged login only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FubarDev.FtpServer.BackgroundTransfer;
using FubarDev.FtpServer.FileSystem;
using FubarDev.FtpServer.FileSystem.DotNet;

namespace PeltGauge
{
    internal sealed class GaugeFileSystem : IUnixFileSystem
    {
        private readonly DotNetFileSystem inner;
        private readonly bool privileged;

        public GaugeFileSystem(string rootFolder, bool privileged)
        {
            inner = new DotNetFileSystem(rootFolder, false);
            this.privileged = privileged;
        }

        public bool SupportsAppend => inner.SupportsAppend;

        public bool SupportsNonEmptyDirectoryDelete => inner.SupportsNonEmptyDirectoryDelete;

        public StringComparer FileSystemEntryComparer => StringComparer.OrdinalIgnoreCase;

        public IUnixDirectoryEntry Root => inner.Root;

        public async Task<IReadOnlyList<IUnixFileSystemEntry>> GetEntriesAsync(IUnixDirectoryEntry directoryEntry, CancellationToken cancellationToken)
        {
            var entries = await inner.GetEntriesAsync(directoryEntry, cancellationToken);
            return entries.Where(e => IsVisible(directoryEntry, e.Name)).ToList();
        }

        public async Task<IUnixFileSystemEntry> GetEntryByNameAsync(IUnixDirectoryEntry directoryEntry, string name, CancellationToken cancellationToken)
        {
            if (!IsVisible(directoryEntry, name))
            {
                return null;
            }

            return await inner.GetEntryByNameAsync(directoryEntry, name, cancellationToken)
                ?? (await inner.GetEntriesAsync(directoryEntry, cancellationToken)).FirstOrDefault(e => FileSystemEntryComparer.Equals(e.Name, name));
        }

        public Task<IUnixFileSystemEntry> MoveAsync(IUnixDirectoryEntry parent, IUnixFileSystemEntry source, IUnixDirectoryEntry target, string fileName, CancellationToken cancellationToken)
            => inner.MoveAsync(parent, source, target, fileName, cancellationToken);

        public Task UnlinkAsync(IUnixFileSystemEntry entry, CancellationToken cancellationToken)
            => inner.UnlinkAsync(entry, cancellationToken);

        public Task<IUnixDirectoryEntry> CreateDirectoryAsync(IUnixDirectoryEntry targetDirectory, string directoryName, CancellationToken cancellationToken)
            => inner.CreateDirectoryAsync(targetDirectory, directoryName, cancellationToken);

        public Task<Stream> OpenReadAsync(IUnixFileEntry fileEntry, long startPosition, CancellationToken cancellationToken)
            => inner.OpenReadAsync(fileEntry, startPosition, cancellationToken);

        public Task<IBackgroundTransfer> AppendAsync(IUnixFileEntry fileEntry, long? startPosition, Stream data, CancellationToken cancellationToken)
            => inner.AppendAsync(fileEntry, startPosition, data, cancellationToken);

        public Task<IBackgroundTransfer> CreateAsync(IUnixDirectoryEntry targetDirectory, string fileName, Stream data, CancellationToken cancellationToken)
            => inner.CreateAsync(targetDirectory, fileName, data, cancellationToken);

        public Task<IBackgroundTransfer> ReplaceAsync(IUnixFileEntry fileEntry, Stream data, CancellationToken cancellationToken)
            => inner.ReplaceAsync(fileEntry, data, cancellationToken);

        public Task<IUnixFileSystemEntry> SetMacTimeAsync(IUnixFileSystemEntry entry, DateTimeOffset? modify, DateTimeOffset? access, DateTimeOffset? create, CancellationToken cancellationToken)
            => inner.SetMacTimeAsync(entry, modify, access, create, cancellationToken);

        private bool IsVisible(IUnixDirectoryEntry directoryEntry, string name)
        {
            return privileged || !directoryEntry.IsRoot || !FileSystemEntryComparer.Equals(name, PeltGaugeServer.UpgradeFolder);
        }
    }
}
