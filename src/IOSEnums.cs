/// <summary>
/// Result and option codes for iOS dialogs, gallery image format, store transaction errors,
/// purchase states and banner gravity.
/// </summary>
public enum IOSDialogResult {
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4
}

public enum IOSGallaeryLoadImageFormat {
    PNG = 0,
    JPEG = 1
}

public enum IOSTransactionErrorCode {
    SKErrorUnknown = 0,
    SKErrorClientInvalid = 1,
    SKErrorPaymentCancelled = 2,
    SKErrorPaymentInvalid = 3,
    SKErrorPaymentNotAllowed = 4,
    SKErrorStoreProductNotAvailable = 5
}

public enum InAppPurchaseState {
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3
}

public enum iAdGravity {
    TOP = 0,
    BOTTOM = 1
}
