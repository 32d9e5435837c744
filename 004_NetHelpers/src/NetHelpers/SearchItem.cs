/*
 * Holds the data carriers for a search result list and a file timeline. It also lazily loads one
 * shared ResourceManager. SearchItem is a display row whose CompareTo orders rows by the
 * ComparisonMethod of the item it is called on, so every item in one sort must carry the same mode
 * for the order to be consistent. SummaryResources builds its manager once, under a lock, from an
 * assembly found beside the application. TimelineFile owns a list of TimelineVersion entries. The
 * remaining structs are plain field bags with no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NetHelpers
{
    public class SearchItem : IComparable<SearchItem>
    {
        /// <summary>
        /// Each value picks the key and direction that CompareTo uses; the Dec members swap the
        /// operands to reverse the order. Any other value, including 0, falls through to the
        /// NameDec ordering.
        /// </summary>
        public enum ComparisonType
        {
            NameAcc = 1,
            DateAcc = 2,
            SizeAcc = 3,
            NameDec = 4,
            DateDec = 5,
            SizeDec = 6,
            PathAcc = 7,
            pathDec = 8
        };

        /// <summary>
        /// The kind of a result row: a file whose older versions are folded, the newest row of an
        /// expanded file, or one of its versions. A file without versions keeps any other value.
        /// </summary>
        public enum Type
        {
            FileName = 0,
            Latest = 1,
            Version = 2
        };

        /// <summary>
        /// Defaults to NameDec. A sort reads only the receiving item's mode, so callers must set
        /// the same mode on every item before sorting.
        /// </summary>
        private ComparisonType _comparisonType = ComparisonType.NameDec;

        public ComparisonType ComparisonMethod
        {
            get { return _comparisonType; }
            set { _comparisonType = value; }
        }
        private Image _icon = null;
        private Image _version = null;
        private Image _restore = null;
        private string _Name = null;
        private string _size = null;
        private string _date = null;
        private int _backupRun = 0;
        private string _UUID = null;

        public Image Icon
        {
            get{
               return _icon;
            }
            set
            {
                _icon = value;
            }
        }

       	/// <summary>
       	/// Holds the image passed as expIcon to the constructor, not the one passed as icon.
       	/// </summary>
       	public Image Version
        {
            get{
               return _version;
            }
            set
            {
                _version = value;
            }
        }

        public Image Restore
        {
            get 
            {
                return _restore;
            }
            set
            {
                _restore = value;
            }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string FSize
        {
            get { return _size; }
            set { _size = value; }
        }
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        public string Uuid
        {
            get { return _UUID; }
            set { _UUID = value; }
        }

        public int BackupRun
        {
            get { return _backupRun; }
            set {_backupRun = value; }
        }
        /// <summary>
        /// Filled by casting the constructor's int without a range check, so values outside the
        /// named members are kept as they are.
        /// </summary>
        public Type TYPE;
        public long _verNum;
        public long VersionNum
        {
            get { return _verNum; } 
            set { _verNum = value; }
        }
        
        /// <summary>
        /// Numeric size used only by the SizeAcc and SizeDec comparisons, while FSize holds the
        /// display text; it can only be set through the constructor.
        /// </summary>
        private long _realSize;
        public int RealIconIndex;
        public string RealName;

        private string _source;
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Copies every argument straight into its field. The int type is cast to Type, and the
        /// optional nBackupRun defaults to 0.
        /// </summary>
        public SearchItem(Image expIcon, Image icon, string name, string size, string date, string UUID, int type, long versionNum, long realSize, int realIconIndex, Image restore, string realName, string source, int nBackupRun = 0 )
        {
            _icon = icon;
            _Name = name;
            _size = size;
            _date = date;
            _UUID = UUID;
            TYPE = (Type)type;
            _realSize = realSize;
            RealIconIndex = realIconIndex;
            _version = expIcon;
            _restore = restore;
            RealName = realName;
            _source = source;
            _backupRun = nBackupRun;
            _verNum = versionNum;
        }

        /// <summary>
        /// Uses String.CompareTo for the name and source keys. The date keys re-parse both strings
        /// with DateTime.Parse on every call, so sorting n items parses dates about n log n times.
        /// </summary>
        public int CompareTo(SearchItem other)
        {
            switch (_comparisonType)
            {
                case ComparisonType.NameAcc:
                    return _Name.CompareTo(other._Name);

                case ComparisonType.DateAcc:
                    {
                        // DateTime.Parse follows the current culture. An unparsable date string
                        // throws FormatException, and a null one throws ArgumentNullException,
                        // which aborts the whole sort.
                        DateTime mydate = DateTime.Parse(_date);
                        return mydate.CompareTo(DateTime.Parse(other._date));
                    }

                case ComparisonType.SizeAcc:
                    return _realSize.CompareTo(other._realSize);

                // Swapping the operands gives a descending order. For example, with names "a" and
                // "b", "a".CompareTo("b") asks "b".CompareTo("a"), which returns 1, so "a" sorts
                // after "b".
                case ComparisonType.NameDec:
                    return other._Name.CompareTo(_Name);

                case ComparisonType.DateDec:
                    return DateTime.Parse(other._date).CompareTo(DateTime.Parse(_date));

                case ComparisonType.SizeDec:
                    return other._realSize.CompareTo(_realSize);

                case ComparisonType.PathAcc:
                    return _source.CompareTo(other._source);

                case ComparisonType.pathDec:
                    return other._source.CompareTo(_source);
            }
            // Reached only when _comparisonType holds a value outside the eight named members. It
            // repeats the NameDec order.
            return other._Name.CompareTo(_Name);
        }
    }

    public class SummaryResources
    {

        /// <summary>
        /// Declared volatile so that the unlocked first null check in GetResInstance sees a fully
        /// built manager published by another thread.
        /// </summary>
        private static volatile System.Resources.ResourceManager uniqueInstance;
        private static object syncRoot = new Object();

        /// <summary>
        /// Double-checked locking: the lock is taken only while no manager exists. If the DLL is
        /// missing, uniqueInstance stays null, Instance is set to null and false is returned, and
        /// the next call tries the load again.
        /// </summary>
        public static Boolean GetResInstance(ref System.Resources.ResourceManager Instance)
        {
            if (uniqueInstance == null)
            {
                lock (syncRoot)
                {
                    if (uniqueInstance == null)
                    {
                        string appPath = System.AppDomain.CurrentDomain.BaseDirectory;

                        // The assembly is looked up only in the application's base directory.
                        string myfullpath = System.IO.Path.Combine(appPath, "GTNetResources.dll");
                        if (System.IO.File.Exists(myfullpath))
                        {
                            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.LoadFile(myfullpath);
                            // Takes the first manifest resource name and strips ".resources" to
                            // get the base name that ResourceManager expects. An assembly with no
                            // manifest resources makes resNames[0] throw IndexOutOfRangeException.
                            string[] resNames = myAssembly.GetManifestResourceNames();
                            uniqueInstance = new System.Resources.ResourceManager(resNames[0].Replace(".resources", string.Empty), myAssembly);
                        }
                    }
                }
            }

            Instance = uniqueInstance;
            if (Instance == null)
                return false;
            return true;
        }

        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// method.
        /// </summary>
        private SummaryResources() { }
    }

    /// <summary>
    /// Value type: copies share the same Versions list reference, so adding a version through one
    /// copy shows in all of them.
    /// </summary>
    public struct TimelineFile
    {
        public TimelineFile(long UUID, long latestSize, long latestModificationDate, string source, long latestIBackUp, long versionNum, long backupRun = 0)
        {
            _UUID = UUID;
            _latestSize = latestSize;
            _latestModificationDate = latestModificationDate;
            _source = source;
            _latestIBackUp = latestIBackUp;
            _versionNum = versionNum;
            // Only this constructor creates the list. A default(TimelineFile), or one made with
            // the parameterless constructor, has Versions set to null.
            _versions = new List<TimelineVersion>();
            _backupRun = backupRun;
        }
        private long _UUID;
        private long _backupRun;
        private long _latestSize;
        private long _latestModificationDate;
        private string _source;
        private long _latestIBackUp;
        private long _versionNum;
        private List<TimelineVersion> _versions;

        public long Uuid
        {
            get { return _UUID; }
            set { _UUID = value; }
        }

        public long BackupRun
        {
            get { return _backupRun; }
            set { _backupRun = value; }
        }

        public long LatestSize
        {
            get { return _latestSize; }
            set { _latestSize = value; }
        }

        public long LatestModificationDate
        {
            get { return _latestModificationDate; }
            set { _latestModificationDate = value; }
        }

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public long LatestIBackUp
        {
            get { return _latestIBackUp; }
            set { _latestIBackUp = value; }
        }

        public List<TimelineVersion> Versions
        {
            get { return _versions; }
            set { _versions = value; }
        }

        public long VersionNum
        {
            get { return _versionNum; }
            set { _versionNum = value; }
        }
    };

    /// <summary>
    /// One version entry that is added to TimelineFile.Versions. Its fields are only stored and
    /// returned, with no validation.
    /// </summary>
    public struct TimelineVersion
    {
        public TimelineVersion(long UUID, long versionNum, long size, long iBackUp, long modificationDate, string source)
        {
            _uUID = UUID;
            _versionNum = versionNum;
            _size = size;
            _ibackUp = iBackUp;
            _modificationDate = modificationDate;
            _source = source;
        }
        private long _uUID;
        private long _versionNum;
        private long _size;
        private long _ibackUp;
        private long _modificationDate;
        private string _source;

        public long UUid
        {
            get { return _uUID; }
            set { _uUID = value; }
        }

        public long VersionNum
        {
            get { return _versionNum; }
            set { _versionNum = value; }
        }

        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public long IbackUp
        {
            get { return _ibackUp; }
            set { _ibackUp = value; }
        }

        public long ModificationDate
        {
            get { return _modificationDate; }
            set { _modificationDate = value; }
        }

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
    }

    /// <summary>
    /// Inside namespace NetHelpers, an unqualified FileInfo resolves to this struct rather than to
    /// System.IO.FileInfo.
    /// </summary>
    public struct FileInfo
    {
        public string FilePath;
        public DateTime BackupDate;
        public long FileVersionID;
        public long backupRun;
    };

    /// <summary>
    /// Plain pair of fields: an unsigned size and a start time.
    /// </summary>
    public struct RunInfo
    {
        public UInt64 RunSize;
        public DateTime StartTime;
    };

    /// <summary>
    /// Plain record of counters. The unsigned fields cannot hold negative values, so any
    /// subtraction that goes below zero wraps around in unchecked code.
    /// </summary>
    public struct StatisticObject
    {
        public int ID;
        public int ProfileId;
        public string ProfileName;
        public string GUIName;
        public UInt64 Size;
        public UInt64 CompSize;
        public UInt64 TotalItems;
        public UInt64 NewItems;
        public UInt64 UpdatedItems;
        public UInt64 DeletedItems;
        public UInt64 TotalSizePurge;
        public UInt64 TotalSizePurgeComp;
        public UInt64 AllTotalItems;
        public UInt64 TotalSizeAll;
        public UInt64 TotalSizeCompAll;
        public UInt64 TotalSizeUniqueAll;
        public UInt64 TotalSizeRemoved;
    };
}
