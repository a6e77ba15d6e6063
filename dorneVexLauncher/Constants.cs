/*
 * Integer result codes: zero means success and each negative value names a failure kind.
 */
namespace dorneVexLauncher
{
    class Constants
    {
		public const int ERR_SUCCESS = 0;
        public const int ERR_UNKNOWN = -1;
        public const int ERR_DATA_FORMAT = -3;
		public const int ERR_FOUND_NOT_SRC_FILE = -11;
		public const int ERR_ENCRYPTION_KEY_LENGTH_ERROR = -300;
	}
}
