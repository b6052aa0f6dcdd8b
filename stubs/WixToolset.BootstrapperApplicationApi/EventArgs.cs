// Plain stand-in for the WiX Burn engine's bootstrapper application API: the data of the events the engine
// raises on the bootstrapper application while it detects, plans, caches and applies (see Engine.cs). Settable
// members are the application's answer; they start with what the engine proposes.
using System;

namespace WixToolset.BootstrapperApplicationApi
{
    public class DetectBeginEventArgs : EventArgs
    {
    }

    public class DetectRelatedBundleEventArgs : EventArgs
    {
        public DetectRelatedBundleEventArgs(string productCode, string bundleTag, RelationType relationType, string version)
        {
            ProductCode = productCode;
            BundleTag = bundleTag;
            RelationType = relationType;
            Version = version;
        }

        public string ProductCode { get; }
        public string BundleTag { get; }
        public RelationType RelationType { get; }
        public string Version { get; }
    }

    public class DetectRelatedMsiPackageEventArgs : EventArgs
    {
        public DetectRelatedMsiPackageEventArgs(string packageId, string productCode, string version, RelatedOperation operation)
        {
            PackageId = packageId;
            ProductCode = productCode;
            Version = version;
            Operation = operation;
        }

        public string PackageId { get; }
        public string ProductCode { get; }
        public string Version { get; }
        public RelatedOperation Operation { get; }
    }

    public class DetectMsiFeatureEventArgs : EventArgs
    {
        public DetectMsiFeatureEventArgs(string packageId, string featureId, FeatureState state)
        {
            PackageId = packageId;
            FeatureId = featureId;
            State = state;
        }

        public string PackageId { get; }
        public string FeatureId { get; }
        public FeatureState State { get; }
    }

    public class DetectPackageCompleteEventArgs : EventArgs
    {
        public DetectPackageCompleteEventArgs(string packageId, PackageState state)
        {
            PackageId = packageId;
            State = state;
        }

        public string PackageId { get; }
        public PackageState State { get; }
    }

    public class DetectCompleteEventArgs : EventArgs
    {
        public DetectCompleteEventArgs(int status) => Status = status;

        public int Status { get; }
    }

    public class PlanRelatedBundleEventArgs : EventArgs
    {
        public PlanRelatedBundleEventArgs(string bundleCode, RequestState state)
        {
            BundleCode = bundleCode;
            State = state;
        }

        public string BundleCode { get; }
        public RequestState State { get; set; }
    }

    public class PlanPackageBeginEventArgs : EventArgs
    {
        public PlanPackageBeginEventArgs(string packageId, RequestState state)
        {
            PackageId = packageId;
            State = state;
        }

        public string PackageId { get; }
        public RequestState State { get; set; }
    }

    public class PlanMsiPackageEventArgs : EventArgs
    {
        public PlanMsiPackageEventArgs(string packageId) => PackageId = packageId;

        public string PackageId { get; }
        public BOOTSTRAPPER_MSI_FILE_VERSIONING FileVersioning { get; set; }
    }

    public class PlanMsiFeatureEventArgs : EventArgs
    {
        public PlanMsiFeatureEventArgs(string packageId, string featureId, FeatureState state)
        {
            PackageId = packageId;
            FeatureId = featureId;
            State = state;
        }

        public string PackageId { get; }
        public string FeatureId { get; }
        public FeatureState State { get; set; }
    }

    public class PlanCompleteEventArgs : EventArgs
    {
        public PlanCompleteEventArgs(int status) => Status = status;

        public int Status { get; }
    }

    public class ApplyBeginEventArgs : EventArgs
    {
    }

    public class CacheBeginEventArgs : EventArgs
    {
    }

    public class CacheAcquireResolvingEventArgs : EventArgs
    {
        public CacheAcquireResolvingEventArgs(string packageOrContainerId, string payloadId, string[] searchPaths, bool foundLocal, string downloadUrl, CacheResolveOperation action)
        {
            PackageOrContainerId = packageOrContainerId;
            PayloadId = payloadId;
            SearchPaths = searchPaths;
            FoundLocal = foundLocal;
            DownloadUrl = downloadUrl;
            Action = action;
        }

        public string PackageOrContainerId { get; }
        public string PayloadId { get; }
        public string[] SearchPaths { get; }
        public bool FoundLocal { get; }
        public string DownloadUrl { get; }
        public CacheResolveOperation Action { get; set; }
    }

    public class CacheAcquireProgressEventArgs : EventArgs
    {
        public CacheAcquireProgressEventArgs(string packageOrContainerId, int overallPercentage)
        {
            PackageOrContainerId = packageOrContainerId;
            OverallPercentage = overallPercentage;
        }

        public string PackageOrContainerId { get; }
        public int OverallPercentage { get; }
    }

    public class CacheAcquireCompleteEventArgs : EventArgs
    {
        public CacheAcquireCompleteEventArgs(string packageOrContainerId, string payloadId, int status)
        {
            PackageOrContainerId = packageOrContainerId;
            PayloadId = payloadId;
            Status = status;
        }

        public string PackageOrContainerId { get; }
        public string PayloadId { get; }
        public int Status { get; }
    }

    public class CacheCompleteEventArgs : EventArgs
    {
        public CacheCompleteEventArgs(int status) => Status = status;

        public int Status { get; }
    }

    public class ExecuteProgressEventArgs : EventArgs
    {
        public ExecuteProgressEventArgs(string packageId, int progressPercentage, int overallPercentage)
        {
            PackageId = packageId;
            ProgressPercentage = progressPercentage;
            OverallPercentage = overallPercentage;
        }

        public string PackageId { get; }
        public int ProgressPercentage { get; }
        public int OverallPercentage { get; }
    }

    public class ExecutePackageCompleteEventArgs : EventArgs
    {
        public ExecutePackageCompleteEventArgs(string packageId, int status, ApplyRestart restart)
        {
            PackageId = packageId;
            Status = status;
            Restart = restart;
        }

        public string PackageId { get; }
        public int Status { get; }
        public ApplyRestart Restart { get; }
        /// <summary>
        /// Fixed to None in this stub. In WiX the engine passes its recommended action into the
        /// constructor, and Action starts with the action the engine proposes. Here Action starts
        /// as None.
        /// </summary>
        public BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION Recommendation => BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION.None;
        public BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION Action { get; set; }
    }

    /// <summary>
    /// An error the engine asks the application to answer; UIHint holds the message box buttons it proposes.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(ErrorType errorType, string packageId, int errorCode, string errorMessage, int uiHint)
        {
            ErrorType = errorType;
            PackageId = packageId;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            UIHint = uiHint;
        }

        public ErrorType ErrorType { get; }
        public string PackageId { get; }
        public int ErrorCode { get; }
        public string ErrorMessage { get; }
        public int UIHint { get; }
        /// <summary>
        /// Starts as None here, because this constructor takes no recommendation. In WiX the engine
        /// passes a recommended result, and Result starts with the result the engine proposes.
        /// </summary>
        public Result Result { get; set; }
    }

    /// <summary>
    /// The end of the apply phase; Status and HResult both hold its result code.
    /// </summary>
    public class ApplyCompleteEventArgs : EventArgs
    {
        public ApplyCompleteEventArgs(int status, ApplyRestart restart)
        {
            Status = status;
            Restart = restart;
        }

        public int Status { get; }
        public int HResult => Status;
        public ApplyRestart Restart { get; }
        /// <summary>
        /// Fixed to None in this stub, whereas WiX sets it from the engine's recommendation. Action
        /// also starts as None here instead of with the action the engine proposes.
        /// </summary>
        public BOOTSTRAPPER_APPLYCOMPLETE_ACTION Recommendation => BOOTSTRAPPER_APPLYCOMPLETE_ACTION.None;
        public BOOTSTRAPPER_APPLYCOMPLETE_ACTION Action { get; set; }
    }
}
