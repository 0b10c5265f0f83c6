using System;

namespace PWRevit;

/// <summary>
/// The document version stored in the model: which version it was, and after how many saves.
/// </summary>
internal class PWDocumentVersion
{
    internal PWDocumentVersion(Guid versionGuid, int numberOfSaves)
    {
        VersionGUID = versionGuid;
        NumberOfSaves = numberOfSaves;
    }

    internal Guid VersionGUID { get; }

    internal int NumberOfSaves { get; }
}
