/*
 * Lazily creates and caches the AWS clients as static singletons on first read: Cognito
 * credentials, an S3 client, a mobile analytics manager and a Cognito sync manager. Credentials
 * and CognitoCredentials share one backing field, so both return the same object no matter which
 * is read first. The S3 client and analytics manager build on those credentials, so their first
 * read also creates them. Each service uses its own region.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Amazon.Runtime;
using Amazon.S3;
using UnityEngine;

public class DOAWS
{
    public static readonly string identityPool = "YOUR_IDENTITY_POOL_ID";
    public static readonly string bucketName = "YOUR_BUCKET_NAME";
    public static readonly string mobileAnalyticsAppId = "YOUR_MOBILE_ANALYTICS_APP_ID";

    static IAmazonS3 _s3Client;
    /// <summary>
    /// This is the single backing field for both credential properties.
    /// </summary>
    static CognitoAWSCredentials _credentials;
    static CognitoSyncManager _syncManager;
    static MobileAnalyticsManager _analyticsManager;

    public static AWSCredentials Credentials {
        get
        {
            Debug.Log("credentials accessed");
            if (_credentials == null)
            {
                Debug.Log("It is null.");
                // The credentials are always created for EUWest1, whichever service later uses
                // them.
                _credentials = new CognitoAWSCredentials(identityPool, RegionEndpoint.EUWest1);
            }
            Debug.Log("Returning.");
            return _credentials;
        }
	}

    static CognitoAWSCredentials CognitoCredentials {
        get
        {
            Debug.Log("Cognito credentials accessed");
            if (_credentials == null) {
                Debug.Log("It is null.");
                _credentials = new CognitoAWSCredentials(identityPool, RegionEndpoint.EUWest1);
            }
            Debug.Log("Returning.");
            return _credentials;
        }
    }

    public static IAmazonS3 S3Client
    {
        get
        {
            Debug.Log("S3 accessed");
            if (_s3Client == null)
            {
                Debug.Log("it is null");
                // The client targets APSoutheast1 but is built from the EUWest1 Cognito
                // credentials.
                _s3Client = new AmazonS3Client(Credentials, RegionEndpoint.APSoutheast1);
            }
            Debug.Log("Return s3");
            return _s3Client;
        }
    }

    public static MobileAnalyticsManager AnalyticsManager {
        get {
            if (_analyticsManager == null) {
                // Analytics are sent to USEast1, under mobileAnalyticsAppId.
                _analyticsManager = MobileAnalyticsManager.GetOrCreateInstance(
                    CognitoCredentials,
                    RegionEndpoint.USEast1,
                    mobileAnalyticsAppId);
            }
            return _analyticsManager;
        }
    }
    static CognitoSyncManager SyncManager {
        get {
            if (_syncManager == null) {
                // The region is set explicitly on the sync config to EUWest1, matching the
                // credentials.
                _syncManager = new CognitoSyncManager(CognitoCredentials, new Amazon.CognitoSync.AmazonCognitoSyncConfig {
                    RegionEndpoint = RegionEndpoint.EUWest1
                });
            }
            return _syncManager;
        }
    }
}
