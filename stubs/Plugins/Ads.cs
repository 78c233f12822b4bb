// Stand-in for the banner and offer-wall ad SDKs (AdMob, Adwo, Umeng, FenriRel, PaladinJin, TNK,
// Yijifen viewers): they keep whether a banner would show and where, and show nothing.
public abstract class BannerViewer
{
    /// <summary>Cleared by a remove-ads purchase: no banner shows after it.</summary>
    public bool isShowing { get; private set; }
    public int gravity { get; private set; }

    public void setupAds(bool show, int gravity, bool debug)
    {
        isShowing = show && IsAllowed;
        this.gravity = gravity;
    }
    public void disableAds(bool debug) => isShowing = false;
    public void destroyOldAds() => isShowing = false;
    protected abstract bool IsAllowed { get; }
}

/// <summary>The banner viewers' shared body: each viewer type has its own isShowAds.</summary>
public abstract class SwitchableViewer<TViewer> : BannerViewer
{
    public static bool isShowAds = true;
    protected override bool IsAllowed => isShowAds;
}

public class AdMobViewer : SwitchableViewer<AdMobViewer>
{
    public AdMobViewer(int operatorChannel, int buildLocal, bool debug = false) { }
}

public class AdwoViewer : SwitchableViewer<AdwoViewer>
{
    public AdwoViewer(int operatorChannel, int buildLocal, bool debug = false) { }
}

public class UmengViewer : SwitchableViewer<UmengViewer>
{
    public UmengViewer(int operatorChannel, int buildLocal, bool debug = false) { }
}

public class FenriRelViewer : SwitchableViewer<FenriRelViewer> { }

public class PaladinJinViewer : BannerViewer
{
    protected override bool IsAllowed => true;
}

public class TNKViewer
{
    public static readonly TNKViewer Instance = new TNKViewer();
}

public class YijifenViewer
{
    public static readonly YijifenViewer Instance = new YijifenViewer();
}
