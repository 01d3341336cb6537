/*
 * Shows a download progress panel for a BundleDownloader. SetData creates the completion task and
 * starts the download. Update copies overall progress (0–100) and the current request's progress
 * (0–1) into two fill bars. At 100 it shows the button, and clicking it completes the task from
 * GetTask and destroys the panel. Callers therefore call SetData before awaiting GetTask.
 */
using System;
using ET;
using UnityEngine;
using UnityEngine.UI;

public class HotUpdate : MonoBehaviour
{
    private CanvasGroup cg;
    private Text stateTitle;
    private Image allprogress;
    private Image curprogress;
    private Button resetGame;
    private ETTask tcs;
    private BundleDownloader downloader;
    void Awake()
    {
        cg = gameObject.GetComponent<CanvasGroup>();
        stateTitle = transform.Find("Text").GetComponent<Text>();
        allprogress = transform.Find("allprogress/Image").GetComponent<Image>();
        curprogress = transform.Find("curprogress/Image").GetComponent<Image>();
        resetGame = transform.Find("Button").GetComponent<Button>();
        resetGame.gameObject.SetActive(false);
        // The panel stays transparent and ignores input until Start.
        cg.alpha = 0;
        cg.interactable = false;
        allprogress.fillAmount = 0;
        curprogress.fillAmount = 0;
        resetGame.onClick.AddListener(OnResetGameClick);
    }

    void Start()
    {
        cg.alpha = 1;
        cg.interactable = true;
    }

    void Update()
    {
        if (downloader == null) { return;}
        // Once the button is shown, the bars are no longer updated.
        if (resetGame.gameObject.activeInHierarchy) { return; }
        Debug.Log("下载进度:" + downloader.Progress.ToString());
        if (downloader.Progress < 100)
        {
            // Overall progress is a 0–100 value; for example, 45 gives a fill of 0.45.
            allprogress.fillAmount = downloader.Progress / 100f;
            if (downloader.downRequest != null)
            {
                curprogress.fillAmount = downloader.downRequest.Progress;
                Debug.Log($"这个进度是啥:{downloader.downRequest.Progress}");
            }
            else
            {
                curprogress.fillAmount = 0;
            }
        }
        else
        {
            resetGame.gameObject.SetActive(true);
        }
    }

    public void SetData(BundleDownloader value)
    {
        // The task exists only after SetData, so GetTask returns null before then.
        this.tcs = ETTask.Create(true);
        this.downloader = value;
        // Runs without awaiting; completion is seen only through Progress in Update.
        StartDownload().Coroutine();
    }


    public ETTask GetTask()
    {
        return this.tcs;
    }

    private async ETTask StartDownload()
    {
        await this.downloader.DownloadAsync();
    }

    private void OnResetGameClick()
    {
        tcs.SetResult();
        Destroy(this.gameObject);
    }
}
