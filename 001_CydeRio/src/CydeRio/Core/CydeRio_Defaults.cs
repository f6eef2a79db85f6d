/*
 * Enumerations of image storage types and notification types, each with a single value.
 */
namespace CydeRio.Core
{
	public class CydeRio_Defaults
	{
		public enum IMAGE_TYPES
		{
			IMAGE_TYPE_S3
		}

		public enum NOTIFICATION_TYPE
		{
			NOTIFCATION_ID_CONTENT
		}
	}
}
