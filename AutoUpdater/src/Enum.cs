/*
 * Option sets shared by the updater: window animation styles, how a local file compares with the
 * server, whether an entry is downloaded or executed, and the download outcome.
 */
namespace AutoUpdater
{
    //动画效果
    public enum AnimateWindowStyle
    {
        None=0,
        SlideInUpToDown=1,
        SlideInDownToUp=2,
        SlideInLeftToRight=3,
        SlideInRightToLeft = 4,
        SlideOutUpToDown=5,
        SlideOutDownToUp=6,
        SlideOutLeftToRight=7,
        SlideOutRightToLeft=8,
        FadeIn=9,
        FadeOut=10,
        CenterIn = 11,
        CenterOut=12

    }

    public enum UpdateType
    {
        NotExist,//服务器文件丢失
        ExistOldVersion, //本地文件存在,本地文件有较为版本
        ExistLastVersion,//本地文件存在，并为最新版本
        Unknown  //无法识别
    }
    public enum OperationType
    {
        Update,//表示是需要下载的
        Execute,//表示是要执行的
        Unknown//无法处理的文件
    }
    /// <summary>
    /// The grid shows DownLoadFaile in red and leaves NotDownLoad and Unknown blank.
    /// </summary>
    public enum DownLoadType
    {
        NotDownLoad,//还没开始下载
        DownLoadSuccess,//下载成功
        DownLoadFaile,//下载失败
        Unknown//未知状态
    }
}
