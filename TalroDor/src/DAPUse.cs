using DAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用案例 ,请将此脚本挂于任意场景
/// </summary>
public class DAPUse : MonoBehaviour
{
    public int BannerClick = 0;
    public int VideoEnd = 0;
    public int InterClick = 0;
    public int InterErr = 0;
    


    public Text uiText;
    // Update is called once per frame
    void Update()
    {
        // The counters are redrawn every frame while a Text is assigned.
        if (uiText != null)
            uiText.text = string.Format("Bn:{0}   MV:{1}   In:{2}   InErr:{3}", BannerClick, VideoEnd, InterClick, InterErr);
    }

    /// <summary>
    /// 合并的Banner 广告位使用示例
    /// </summary>
    public void PlayBanner()
    {
        // Nothing is requested when the banner is missing or not loaded. The callback is chained
        // onto the ad returned by Play() and replaces any earlier one.
        if (DAPCenter.BANNER != null && DAPCenter.BANNER.Loaded)
            DAPCenter.BANNER.Play().WaitForClick(()=> { BannerClick+=1;});//Banner的交互回调处理
    }
    /// <summary>
    /// 合并的 视频 广告位使用示例 
    /// </summary>
    public void PlayVideo()
    {
        if (DAPCenter.VIDEO != null && DAPCenter.VIDEO.Loaded)//是否实例化且已加载
            DAPCenter.VIDEO.Play().WaitForEnd(()=> { VideoEnd+=1;});//视频广告正常结束后交互回调处理
    }
    /// <summary>
    /// 合并的 插屏 广告位使用示例,由于是聚合代码,不保证插屏没有关闭按钮
    /// </summary>
    public void PlayInter()
    {
        if (DAPCenter.INTER != null && DAPCenter.INTER.Loaded)
            DAPCenter.INTER.Play()
                    .WaitForClick(()=> { InterClick += 1; })//插屏广告点击后交互回调处理
                    .WaitForError(() => { InterErr += 1; });
    }
}
