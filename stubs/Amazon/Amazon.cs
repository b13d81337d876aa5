// Stand-in for the AWS Mobile SDK for Unity (regions, credentials, S3, Cognito Sync). S3 is a small working
// replacement of the bucket: objects are files under the folder named by the environment variable
// AWS_S3_LOCAL_FOLDER, as <folder>/<bucket>/<key>; a missing key answers with an exception result.
// Nothing opens a network connection.
using System;
using System.IO;

namespace Amazon
{
	public sealed class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint();
		public static readonly RegionEndpoint EUWest1 = new RegionEndpoint();
		public static readonly RegionEndpoint APSoutheast1 = new RegionEndpoint();
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials { }

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public TResponse Response { get; internal set; }
		public Exception Exception { get; internal set; }
	}

	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

	public class AmazonServiceException : Exception
	{
		public AmazonServiceException(string message) : base(message) { }
	}
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
	{
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }
	}
}

namespace Amazon.S3.Model
{
	public class GetObjectRequest { }

	public class GetObjectResponse
	{
		public Stream ResponseStream { get; internal set; }
	}
}

namespace Amazon.S3
{
	using Amazon.Runtime;
	using Amazon.S3.Model;

	public interface IAmazonS3
	{
		void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback);
	}

	public class AmazonS3Client : IAmazonS3
	{
		public AmazonS3Client(AWSCredentials credentials, RegionEndpoint region) { }

		/// <summary>Calls back at once with the object's bytes, or with an exception when there is no such object.</summary>
		public void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback)
		{
			var result = new AmazonServiceResult<GetObjectRequest, GetObjectResponse>();
			string folder = Environment.GetEnvironmentVariable("AWS_S3_LOCAL_FOLDER");
			string path = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, bucketName, key);
			if (path != null && File.Exists(path))
			{
				result.Response = new GetObjectResponse { ResponseStream = new MemoryStream(File.ReadAllBytes(path)) };
			}
			else result.Exception = new AmazonServiceException("The specified key does not exist: " + key);
			if (callback != null) callback(result);
		}
	}
}

namespace Amazon.CognitoSync
{
	public class AmazonCognitoSyncConfig
	{
		public RegionEndpoint RegionEndpoint { get; set; }
	}
}

namespace Amazon.CognitoSync.SyncManager
{
	/// <summary>Constructed only: the game never syncs.</summary>
	public class CognitoSyncManager
	{
		public CognitoSyncManager(Amazon.CognitoIdentity.CognitoAWSCredentials credentials, AmazonCognitoSyncConfig config) { }
	}
}
