// Stand-in for the app's other device libraries: Square.Picasso (the ImageView records the source), Plugin.Media (the file the device host was given), Plugin.Permissions (granted) and ModernHttpClient (real HTTP, host names mapped by DEVICE_HOSTS).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Widget;

namespace Square.Picasso
{
	public interface ITransformation : Android.Runtime.IJavaObject
	{
		string Key { get; }
		Bitmap Transform (Bitmap source);
	}

	public class Picasso : Java.Lang.Object
	{
		static readonly Picasso instance = new Picasso ();
		public static Picasso With (Context context) => instance;
		public RequestCreator Load (string path) => new RequestCreator (path);
		public RequestCreator Load (int resourceId) => new RequestCreator ("@drawable/" + Device.NameOf (Device.Drawables, resourceId));
	}

	public class RequestCreator : Java.Lang.Object
	{
		readonly string source;
		internal RequestCreator (string source) { this.source = source; }
		public RequestCreator Transform (ITransformation transformation) => this;
		public RequestCreator Resize (int targetWidth, int targetHeight) => this;
		public RequestCreator CenterCrop () => this;
		public RequestCreator CenterInside () => this;
		public RequestCreator Fit () => this;
		public void Into (ImageView target) => target.Image = source;
	}
}

namespace Plugin.Media.Abstractions
{
	public class StoreCameraMediaOptions
	{
		public string Directory { get; set; }
		public string Name { get; set; }
		public bool SaveToAlbum { get; set; }
	}

	public class PickMediaOptions { }

	public class MediaFile
	{
		public MediaFile (string path) { Path = path; }
		public string Path { get; }
	}

	public interface IMedia
	{
		Task<MediaFile> TakePhotoAsync (StoreCameraMediaOptions options);
		Task<MediaFile> PickPhotoAsync (PickMediaOptions options = null);
	}
}

namespace Plugin.Media
{
	using Plugin.Media.Abstractions;

	// The camera stores the host's next camera file under Pictures/DIRECTORY/NAME in the data folder; the gallery returns the next gallery file; none set is a cancel (null).
	public static class CrossMedia
	{
		public static IMedia Current { get; } = new Media ();

		class Media : IMedia
		{
			public Task<MediaFile> TakePhotoAsync (StoreCameraMediaOptions options)
			{
				var file = Interlocked.Exchange (ref Device.NextCameraFile, null);
				if (file == null)
					return Task.FromResult<MediaFile> (null);
				var path = System.IO.Path.Combine (Device.DataDir, "Pictures", options.Directory ?? "", options.Name ?? System.IO.Path.GetFileName (file));
				Directory.CreateDirectory (System.IO.Path.GetDirectoryName (path));
				File.Copy (file, path, true);
				return Task.FromResult (new MediaFile (path));
			}

			public Task<MediaFile> PickPhotoAsync (PickMediaOptions options = null)
			{
				var file = Interlocked.Exchange (ref Device.NextGalleryFile, null);
				return Task.FromResult (file == null ? null : new MediaFile (file));
			}
		}
	}
}

namespace Plugin.Permissions.Abstractions
{
	public enum Permission { Camera = 1, Storage = 11 }

	public enum PermissionStatus { Granted = 2 }

	public interface IPermissions
	{
		Task<PermissionStatus> CheckPermissionStatusAsync (Permission permission);
	}
}

namespace Plugin.Permissions
{
	using Plugin.Permissions.Abstractions;

	public static class CrossPermissions
	{
		public static IPermissions Current { get; } = new Granted ();

		class Granted : IPermissions
		{
			public Task<PermissionStatus> CheckPermissionStatusAsync (Permission permission) => Task.FromResult (PermissionStatus.Granted);
		}
	}
}

namespace ModernHttpClient
{
	// Real HTTP. DEVICE_HOSTS ("host=127.0.0.1:port,...") maps a host name to a loopback address, as a hosts file would (reached over plain HTTP,
	// the Host header kept); any other name that is not loopback does not resolve, so nothing leaves the machine.
	public class NativeMessageHandler : HttpClientHandler
	{
		protected override async Task<HttpResponseMessage> SendAsync (HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var uri = request.RequestUri;
			var map = (Environment.GetEnvironmentVariable ("DEVICE_HOSTS") ?? "").Split (',', StringSplitOptions.RemoveEmptyEntries)
				.Select (e => e.Split ('=', 2)).Where (p => p.Length == 2).ToDictionary (p => p [0].Trim (), p => p [1].Trim (), StringComparer.OrdinalIgnoreCase);
			if (map.TryGetValue (uri.Host, out var address)) {
				request.Headers.Host = uri.Authority;
				request.RequestUri = new Uri ("http://" + address + uri.PathAndQuery);
			} else if (!uri.IsLoopback)
				throw new HttpRequestException ("Unable to resolve host \"" + uri.Host + "\": No address associated with hostname");
			Interlocked.Increment (ref Device.HttpInFlight);
			try {
				return await base.SendAsync (request, cancellationToken);
			} finally {
				Interlocked.Decrement (ref Device.HttpInFlight);
				Device.Touch ();
			}
		}
	}
}
