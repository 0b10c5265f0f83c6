/*
 * Keeps a small per-user settings record in a UTF-16 text file with one value per line: a
 * generated user id, a logging choice, and flags for open, synch and extra checks. The constructor
 * calls ReadConfig, which looks for the newest file first and falls back through four older
 * formats, copying whatever it recognises into the fields. After reading an older file it rewrites
 * the settings in the V5 layout and deletes the older files. Each property setter stores its value
 * and at once rewrites the whole V5 file, so after a successful write the file matches the fields.
 * Read and write failures are swallowed, and the fields keep whatever they held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RallaRel
{
    /// <summary>
    /// Each instance reads the files once when it is created and writes the V5 file on every
    /// property set.
    /// </summary>
    internal class Config : IConfigProvider, IPropertyWizard.IConfig
    {
        // Constants and readonly values
        private const string CONFIG_VERSION_1 = "V1.0 PW Config";
        private const string CONFIG_VERSION_3 = "V3.0 PW Config";
        private const string CONFIG_VERSION_4 = "V4.0 PW Config";
        private const string CONFIG_VERSION_5 = "V5.0 PW Config";

        /// <summary>
        /// V3 files use On and Off, while V4 and V5 use LoggingOn and LoggingOff; NotSet is shared
        /// by all three. A V4 or V5 file holding plain On therefore reads as not set.
        /// </summary>
        private const string LOGGING_NOT_SET = "NotSet";
        private const string LOGGING_ENABLED = "On";
        private const string LOGGING_DISABLED = "Off";
        private const string LOGGING_ENABLED_V4 = "LoggingOn";
        private const string LOGGING_DISABLED_V4 = "LoggingOff";

        /// <summary>
        /// Extra-check words appear only in the V4 layout, because the V5 writer has no entry for
        /// them.
        /// </summary>
        private const string EXTRA_CHECKS_ENABLED = "ExtraChecksOn";
        private const string EXTRA_CHECKS_DISABLED = "ExtraChecksOff";

        private const string OPEN_CHECK_ENABLED = "OpenCheckOn";
        private const string OPEN_CHECK_DISABLED = "OpenCheckOff";
        private const string SYNCH_CHECK_ENABLED = "SynchCheckOn";
        private const string SYNCH_CHECK_DISABLED = "SynchCheckOff";

        // Private fields
        readonly PWConverter _converter = new PWConverter();
        /// <summary>
        /// Only the path helpers read these names, and each helper joins one name with its folder.
        /// </summary>
        readonly string _oldConfigFileName = "_SOLNEREX_PWData.txt";
        readonly string _newConfigFileName = "_SOLNEREX_PWData2.txt";
        readonly string _configFileNameV3 = "_SOLNEREX_PWData3.txt";
        readonly string _configFileNameV4 = "_SOLNEREX_PWData4.txt";
        readonly string _configFileNameV5 = "_SOLNEREX_PWData5.txt";

        /// <summary>
        /// Stays empty until a file yields a non-blank id line, or until no file exists and a new
        /// id is made.
        /// </summary>
        string _userId = "";
        /// <summary>
        /// Holds the first line of the file read at startup, even when that line matched no tag.
        /// Writing never changes it, so after an upgrade ConfigVersion still reports the older tag,
        /// and on a fresh install it is empty.
        /// </summary>
        string _version = "";
        bool _loggingEnabled = false;
        bool _loggingChoiceSet = false;
        bool _extraChecksEnabled = false;

        /// <summary>
        /// Open check starts on and synch check starts off. The V5 reader falls back to these same
        /// values for unknown text, and a missing or blank entry leaves the field unchanged.
        /// </summary>
        bool _openCheckEnabled = true;
        bool _synchCheckEnabled = false;

        // Constructor
        internal Config()
        {
            // Reading here means the fields are filled before any property is used, and a V5 file
            // exists if writing succeeded.
            ReadConfig();
        }

        // Properties
        internal string UserId
        {
            get { return _userId; }
        }

        internal string ConfigVersion
        {
            get { return _version; }
        }

        /// <summary>
        /// This value is stored only while LoggingChoiceSet is true. Otherwise the writer emits
        /// NotSet, and on the next read LoggingEnabled keeps its default of false.
        /// </summary>
        internal bool LoggingEnabled
        {
            get { return _loggingEnabled; }
            set
            {
                _loggingEnabled = value;
                WriteConfig();
            }
        }

        /// <summary>
        /// Setting this to true is what makes LoggingEnabled persist. Setting it to false writes
        /// NotSet, so the on/off value is dropped on the next read.
        /// </summary>
        public bool LoggingChoiceSet
        {
            get { return _loggingChoiceSet; }
            internal set
            {
                _loggingChoiceSet = value;
                WriteConfig();
            }
        }

        /// <summary>
        /// The V5 file that this setter writes has no extra-checks entry, so this value is loaded
        /// only from a V4 file. The write here saves the other settings.
        /// </summary>
        public bool ExtraChecksEnabled
        {
            get { return _extraChecksEnabled; }
            set
            {
                _extraChecksEnabled = value;
                WriteConfig();
            }
        }

        /// <summary>
        /// Like every setter, this one rewrites the file even when the value is unchanged.
        /// </summary>
        public bool OpenCheckEnabled
        {
            get { return _openCheckEnabled; }
            set
            {
                _openCheckEnabled = value;
                WriteConfig();
            }
        }

        public bool SynchCheckEnabled
        {
            get { return _synchCheckEnabled; }
            set
            {
                _synchCheckEnabled = value;
                WriteConfig();
            }
        }
        // Methods

        // =======================================================================
        // Creates a new user ID and returns it.

        private string CreateNewUserId()
        {
            // Uses the default Guid format: 32 hex digits in hyphenated groups, 36 characters in
            // all, random on each call.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// All setters and ReadConfig write through here. The return value tells the upgrade paths
        /// whether the old files may be deleted.
        /// </summary>
        private bool WriteConfig()
        {
            return WriteConfigV5();
        }

        // =======================================================================
        // Writes the config in V5 format; false when the file could not be written.

        private bool WriteConfigV5()
        {
            try
            {
                var path = GetDataFilePathV5();

                // Ensure destination directory exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                // Passing false for append truncates the file, so each write replaces it whole.
                // The UTF-16 encoding matches the Encoding.Unicode used by the V3 to V5 readers.
                using (var writer = new StreamWriter(path, false, Encoding.Unicode))
                {
                    writer.WriteLine(CONFIG_VERSION_5);

                    writer.WriteLine(_userId);

                    // The logging entry follows the id. An unchosen setting writes NotSet and
                    // never records the enabled flag.
                    if (_loggingChoiceSet)
                    {
                        if (_loggingEnabled)
                        {
                            writer.WriteLine(LOGGING_ENABLED_V4);
                        }
                        else
                        {
                            writer.WriteLine(LOGGING_DISABLED_V4);
                        }
                    }
                    else
                    {
                        writer.WriteLine(LOGGING_NOT_SET);
                    }

                    // The open and synch entries end the layout; ExtraChecksEnabled is not
                    // written.
                    if (_openCheckEnabled)
                    {
                        writer.WriteLine(OPEN_CHECK_ENABLED);
                    }
                    else
                    {
                        writer.WriteLine(OPEN_CHECK_DISABLED);
                    }

                    if (_synchCheckEnabled)
                    {
                        writer.WriteLine(SYNCH_CHECK_ENABLED);
                    }
                    else
                    {
                        writer.WriteLine(SYNCH_CHECK_DISABLED);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a denied directory or a locked file, returns false so
                // that the callers keep the older files.
                return false;
            }
        }

        // =======================================================================
        // Reads the config in any of its formats, upgrading older ones to V5.

        internal void ReadConfig()
        {
            try
            {
                var oldPath = GetDataFilePath();
                var newPath = GetDataFilePath2();
                var pathV3 = GetDataFilePathV3();
                var pathV4 = GetDataFilePathV4();
                var pathV5 = GetDataFilePathV5();
            
                // The newest format wins: once the V5 file exists, older files are ignored even if
                // they are still present.
                if (File.Exists(pathV5))
                {
                    // An empty V5 file, or one whose first line is another tag, sets no field, and
                    // no new id is made, so UserId stays empty.
                    ReadConfigV5(pathV5);
                }
                else if (File.Exists(pathV4))
                {
                    ReadConfigV4(pathV4);

                    // The V4 extra-checks flag maps onto both newer checks. Each setter already
                    // writes a V5 file, so with the flag on the file is written twice before the
                    // explicit write below. With the flag off, open check keeps its default of on
                    // and synch its default of off.
                    if (ExtraChecksEnabled)
                    {
                        OpenCheckEnabled = true;
                        SynchCheckEnabled = true;
                    }

                    // The older files are removed only once the V5 file is written, so the next
                    // start takes the first branch and never reaches these upgrade paths again,
                    // and a failed write loses nothing.
                    if (WriteConfig())
                        DeleteOldConfigFiles();
                }
                else if (File.Exists(pathV3))
                {
                    // Same upgrade step as V4. If the first line is not the V3 tag, nothing is
                    // copied, but a V5 file is still written with an empty id and the old files
                    // are removed.
                    ReadConfigV3(pathV3);
                    if (WriteConfig())
                        DeleteOldConfigFiles();
                }
                else if (File.Exists(newPath))
                {
                    // The second temp-folder file is accepted only with the V1 tag, and it
                    // supplies just the user id.
                    ReadNewConfig(newPath);
                    if (WriteConfig())
                        DeleteOldConfigFiles();
                }
                else if (File.Exists(oldPath))
                {
                    // The oldest file has no tag line; its first line is the id itself.
                    ReadOldConfig(oldPath);
                    if (WriteConfig())
                        DeleteOldConfigFiles();
                }
                else
                {
                    // No file of any format exists, so a fresh id is made and saved. If this write
                    // fails, nothing reports it, and another new id is made on the next start.
                    _userId = CreateNewUserId();
                    WriteConfig();
                }
            }
            catch (Exception)
            {
                // A failure such as a denied read leaves the fields holding whatever was read
                // before it. Nothing resets the fields, so a second ReadConfig call keeps earlier
                // values wherever an entry is missing.
                return;
            }
        }

        /// <summary>
        /// Reads every line into memory, then dispatches on the first one. Peek returns -1 at the
        /// end of the stream, which ends the loop. An empty file returns with _version unchanged.
        /// </summary>
        private void ReadNewConfig(string inputPath)
        {
            using (var reader = new StreamReader(inputPath, Encoding.Unicode))
            {
                var inputStrings = new List<string>();

                while (reader.Peek() >= 0)
                    inputStrings.Add(reader.ReadLine());

                if (inputStrings.Count < 1)
                    return;

                _version = inputStrings[0];

                switch (_version)
                {
                    case CONFIG_VERSION_1:
                        ExtractDataV1(inputStrings);
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Same shape as ReadNewConfig, but it accepts only the V3 tag.
        /// </summary>
        private void ReadConfigV3(string inputPath)
        {
            using (var reader = new StreamReader(inputPath, Encoding.Unicode))
            {
                var inputStrings = new List<string>();

                while (reader.Peek() >= 0)
                    inputStrings.Add(reader.ReadLine());

                if (inputStrings.Count < 1)
                    return;

                _version = inputStrings[0];

                switch (_version)
                {
                    case CONFIG_VERSION_3:
                        ExtractDataV3(inputStrings);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Same shape again, accepting only the V4 tag.
        /// </summary>
        private void ReadConfigV4(string inputPath)
        {
            using (var reader = new StreamReader(inputPath, Encoding.Unicode))
            {
                var inputStrings = new List<string>();

                while (reader.Peek() >= 0)
                    inputStrings.Add(reader.ReadLine());

                if (inputStrings.Count < 1)
                    return;

                _version = inputStrings[0];

                switch (_version)
                {
                    case CONFIG_VERSION_4:
                        ExtractDataV4(inputStrings);
                        break;

                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Same shape again, accepting only the V5 tag, for files written by WriteConfigV5.
        /// </summary>
        private void ReadConfigV5(string inputPath)
        {
            using (var reader = new StreamReader(inputPath, Encoding.Unicode))
            {
                var inputStrings = new List<string>();

                while (reader.Peek() >= 0)
                    inputStrings.Add(reader.ReadLine());

                if (inputStrings.Count < 1)
                    return;

                _version = inputStrings[0];

                switch (_version)
                {
                    case CONFIG_VERSION_5:
                        ExtractDataV5(inputStrings);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Index 0 is the tag the caller has already matched. A short list or a blank id leaves
        /// _userId unchanged, which for a fresh instance is the empty string.
        /// </summary>
        private void ExtractDataV1(List<string> inputStrings)
        {
            // First string is config version number.

            // Next string is UserId
            if (inputStrings.Count > 1)
            {
                var userId = inputStrings[1];

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrWhiteSpace(userId))
                {
                    _userId = userId;
                }
            }
        }

        /// <summary>
        /// Logging uses the V3 words On and Off. An unknown word marks the choice unset but leaves
        /// _loggingEnabled as it was, and a blank entry changes neither field.
        /// </summary>
        private void ExtractDataV3(List<string> inputStrings)
        {
            // First string is config version number.

            // Next string is UserId
            if (inputStrings.Count > 1)
            {
                var userId = inputStrings[1];

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrWhiteSpace(userId))
                {
                    _userId = userId;
                }
            }

            // Next string is logging status
            if (inputStrings.Count > 2)
            {
                var logging = inputStrings[2];

                if (!string.IsNullOrEmpty(logging) && !string.IsNullOrWhiteSpace(logging))
                {
                    switch (logging)
                    {
                        case LOGGING_NOT_SET:
                            _loggingChoiceSet = false;
                            break;
                        case LOGGING_ENABLED:
                            _loggingChoiceSet = true;
                            _loggingEnabled = true;
                            break;
                        case LOGGING_DISABLED:
                            _loggingChoiceSet = true;
                            _loggingEnabled = false;
                            break;
                        default:
                            _loggingChoiceSet = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The id is read as in V3, but logging uses LoggingOn and LoggingOff, so a V3-style On
        /// reads as unset here. Any extra-checks value other than ExtraChecksOn turns the flag off.
        /// </summary>
        private void ExtractDataV4(List<string> inputStrings)
        {
            // First string is config version number.

            // Next string is UserId
            if (inputStrings.Count > 1)
            {
                var userId = inputStrings[1];

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrWhiteSpace(userId))
                {
                    _userId = userId;
                }
            }

            // Next string is logging status
            if (inputStrings.Count > 2)
            {
                var logging = inputStrings[2];

                if (!string.IsNullOrEmpty(logging) && !string.IsNullOrWhiteSpace(logging))
                {
                    switch (logging)
                    {
                        case LOGGING_NOT_SET:
                            _loggingChoiceSet = false;
                            break;
                        case LOGGING_ENABLED_V4:
                            _loggingChoiceSet = true;
                            _loggingEnabled = true;
                            break;
                        case LOGGING_DISABLED_V4:
                            _loggingChoiceSet = true;
                            _loggingEnabled = false;
                            break;
                        default:
                            _loggingChoiceSet = false;
                            break;
                    }
                }
            }

            // Next string is extra checks
            if (inputStrings.Count > 3)
            {
                var extraChecks = inputStrings[3];

                if (!string.IsNullOrEmpty(extraChecks) && !string.IsNullOrWhiteSpace(extraChecks))
                {
                    switch (extraChecks)
                    {
                        case EXTRA_CHECKS_ENABLED:
                            _extraChecksEnabled = true;
                            break;
                        case EXTRA_CHECKS_DISABLED:
                            _extraChecksEnabled = false;
                            break;
                        default:
                            _extraChecksEnabled = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the layout from WriteConfigV5: tag, id, logging, open check, synch check. Each
        /// entry is read only if the list is long enough, so a file cut short keeps the earlier
        /// values for the rest. For example, three lines give the id and logging, while open check
        /// stays true and synch stays false.
        /// </summary>
        private void ExtractDataV5(List<string> inputStrings)
        {
            // First string is config version number.

            // Next string is UserId
            if (inputStrings.Count > 1)
            {
                var userId = inputStrings[1];

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrWhiteSpace(userId))
                {
                    _userId = userId;
                }
            }

            // Next string is logging status
            if (inputStrings.Count > 2)
            {
                var logging = inputStrings[2];

                if (!string.IsNullOrEmpty(logging) && !string.IsNullOrWhiteSpace(logging))
                {
                    switch (logging)
                    {
                        case LOGGING_NOT_SET:
                            _loggingChoiceSet = false;
                            break;
                        case LOGGING_ENABLED_V4:
                            _loggingChoiceSet = true;
                            _loggingEnabled = true;
                            break;
                        case LOGGING_DISABLED_V4:
                            _loggingChoiceSet = true;
                            _loggingEnabled = false;
                            break;
                        default:
                            _loggingChoiceSet = false;
                            break;
                    }
                }
            }

            // Next string is open check
            if (inputStrings.Count > 3)
            {
                var openCheck = inputStrings[3];

                if (!string.IsNullOrEmpty(openCheck) && !string.IsNullOrWhiteSpace(openCheck))
                {
                    switch (openCheck)
                    {
                        case OPEN_CHECK_ENABLED:
                            _openCheckEnabled = true;
                            break;
                        case OPEN_CHECK_DISABLED:
                            _openCheckEnabled = false;
                            break;
                        // Unknown text falls back to the field's starting value, which is on
                        // rather than off.
                        default:
                            _openCheckEnabled = true;
                            break;
                    }
                }
            }

            // Next string is synch check
            if (inputStrings.Count > 4)
            {
                var synchCheck = inputStrings[4];

                if (!string.IsNullOrEmpty(synchCheck) && !string.IsNullOrWhiteSpace(synchCheck))
                {
                    switch (synchCheck)
                    {
                        case SYNCH_CHECK_ENABLED:
                            _synchCheckEnabled = true;
                            break;
                        case SYNCH_CHECK_DISABLED:
                            _synchCheckEnabled = false;
                            break;
                        default:
                            _synchCheckEnabled = false;
                            break;
                    }
                }
            }
        }
        // =======================================================================

        private void ReadOldConfig(string inputPath)
        {
            // Passing true lets the reader pick the encoding from a byte order mark; with no mark
            // it falls back to UTF-8.
            using (StreamReader reader = new StreamReader(inputPath, true))
            {
                // Only the first line is read. ReadLine returns null on an empty file, and the
                // check below skips that case.
                var userId = reader.ReadLine();

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrWhiteSpace(userId))
                {
                    _userId = userId;
                }
            }
        }

        /// <summary>
        /// Removes the four older files but never the V5 file. All the deletes share one try, so a
        /// failure stops the remaining deletes; the files left behind are ignored once the V5 file
        /// exists.
        /// </summary>
        private void DeleteOldConfigFiles()
        {
            try
            {
                var oldPath = GetDataFilePath();
                var newPath = GetDataFilePath2();
                var pathV3 = GetDataFilePathV3();
                var pathV4 = GetDataFilePathV4();

                if (File.Exists(newPath))
                {
                    File.Delete(newPath);
                }

                if (File.Exists(oldPath))
                {
                    File.Delete(oldPath);
                }

                if (File.Exists(pathV3))
                {
                    File.Delete(pathV3);
                }

                if (File.Exists(pathV4))
                {
                    File.Delete(pathV4);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// The two oldest formats were kept in the user's temp folder. V3 and later live under
        /// LocalApplicationData, in the "SOLNEREX" subfolder.
        /// </summary>
        private string GetDataFilePath()
        {
            // The locals named File and Path hide the System.IO types, so the Combine call has to
            // be fully qualified.
            string File = _oldConfigFileName;
            string Path = System.IO.Path.GetTempPath();
            string Newfile = System.IO.Path.Combine(Path, File);
            return Newfile;
        }

        /// <summary>
        /// Uses the same temp folder as GetDataFilePath with a different file name.
        /// </summary>
        private string GetDataFilePath2()
        {
            string File = _newConfigFileName;
            string Path = System.IO.Path.GetTempPath();
            string Newfile = System.IO.Path.Combine(Path, File);
            return Newfile;
        }

        private string GetDataFilePathV3()
        {
            const string innerFolder = "SOLNEREX";
            string file = _configFileNameV3;
            // LocalApplicationData is a per-user folder. WriteConfigV5 creates the SOLNEREX
            // subfolder when it is missing.
            string path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string subFolder = Path.Combine(path, innerFolder);
            string newFile = Path.Combine(subFolder, file);
            return newFile;
        }

        /// <summary>
        /// Same folder as V3; only the file name differs.
        /// </summary>
        private string GetDataFilePathV4()
        {
            const string innerFolder = "SOLNEREX";
            string file = _configFileNameV4;
            string path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string subFolder = Path.Combine(path, innerFolder);
            string newFile = Path.Combine(subFolder, file);
            return newFile;
        }

        /// <summary>
        /// The V5 file is the only one that WriteConfigV5 writes and the first one ReadConfig looks
        /// for.
        /// </summary>
        private string GetDataFilePathV5()
        {
            const string innerFolder = "SOLNEREX";
            string file = _configFileNameV5;
            string path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string subFolder = Path.Combine(path, innerFolder);
            string newFile = Path.Combine(subFolder, file);
            return newFile;
        }
    }
}
