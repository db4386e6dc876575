/*
 * Supplies user-facing error and prompt strings in Chinese or English. Every static property
 * switches on the shared LCID field each time it is read, so assigning LCID changes all later
 * reads at once. Strings already fetched keep their language. Nothing is cached and there is no
 * resource file: each getter holds its two literals and falls back to Chinese text in its default
 * branch.
 */
namespace Assets.Script.MulityLanguage
{
    public class ErrorTextString
    {
        /// <summary>
        /// Only the member identity is switched on. The numeric values are never read in this
        /// class.
        /// </summary>
        public enum LCIDEnum
        { 
            Chinese = 0x00000804,
            English = 0x0409 
        }

        /// <summary>
        /// Process-wide language switch, Chinese by default. A value not named in LCIDEnum, such as
        /// an integer cast to it, gets the Chinese text through each default branch.
        /// </summary>
        public static LCIDEnum LCID = LCIDEnum.Chinese;
        /// <summary>
        /// Every property below follows this pattern: Chinese case, English case, then a default
        /// that repeats the Chinese text except where noted.
        /// </summary>
        public static string VerfyError
        {
            get {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "验证错误";
                    case LCIDEnum.English:
                        return "Validation error.";
                    default:
                        return "验证错误";
                }
            }
        }

        /// <summary>
        /// Camera start failure. Both languages ask the user to check the camera settings.
        /// </summary>
        public static string INIT_DEVICE_Fail
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "摄像头打开失败 请检查摄像头设置";
                    case LCIDEnum.English:
                        return "Failed to start the camera. Please check the camera settings.";
                    default:
                        return "摄像头打开失败 请检查摄像头设置";
                }
            }
        }

        public static string INIT_LICENSE_ERROR
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "证书认证失败";
                    case LCIDEnum.English:
                        return "Certificate authentication failed.";
                    default:
                        return "证书认证失败";
                }
            }
        }

        /// <summary>
        /// Used when the verification server cannot be reached. It asks the user to check the
        /// network configuration and retry.
        /// </summary>
        public static string NO_NETWORK_TRANSIENT
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "当前不能访问验证服务器 请检查网络配置后重试";
                    case LCIDEnum.English:
                        return "Cannot access the verification server. please check the network configuration and try again.";
                    default:
                        return "当前不能访问验证服务器 请检查网络配置后重试";
                }
            }
        }

        public static string DEVICE_NOT_SUPPORTED
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "当前设备不支持";
                    case LCIDEnum.English:
                        return "Current device is not supported.";
                    default:
                        return "当前设备不支持";
                }
            }
        }

        /// <summary>
        /// Here the default branch returns a shorter Chinese text than the Chinese case and omits
        /// the advice to close the app and retry. An unlisted LCID therefore yields the short form.
        /// </summary>
        public static string INIT_ERROR
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "初始化失败 请关闭应用后重试";
                    case LCIDEnum.English:
                        return "Initialization failed. Please close the application and try again.";
                    default:
                        return "初始化失败";
                }
            }
        }

        /// <summary>
        /// The Chinese text sends the user to the system settings to grant camera permission, while
        /// the English text only asks them to check the camera settings.
        /// </summary>
        public static string NO_CAMERA_ACCESS
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "当前相机不允许被打开 请在系统设置中找到当前应用并打开相机权限";
                    case LCIDEnum.English:
                        return "Failed to open the camera. Please check the camera settings.";
                    default:
                        return "当前相机不允许被打开 请在系统设置中找到当前应用并打开相机权限";
                }
            }
        }

        /// <summary>
        /// Not-activated notice that asks the user to scan the activation QR code and try again.
        /// </summary>
        public static string NO_Active
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "当前应用没有激活，请扫描二维码激活应用后再试";
                    case LCIDEnum.English:
                        return "The application is not active, please scan the activation QR code to activate the application and try again.";
                    default:
                        return "当前应用没有激活，请扫描二维码激活应用后再试";
                }
            }
        }


        /// <summary>
        /// Ends in a colon with no number, so the remaining activation count has to be appended
        /// after it. The English text uses a full-width colon.
        /// </summary>
        public static string ActiveCount
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "激活成功剩余激活次数:";
                    case LCIDEnum.English:
                        return "Activation succeed. Remained activation times：";
                    default:
                        return "激活成功剩余激活次数:";
                }
            }
        }

        /// <summary>
        /// The English text ends with a space, so anything concatenated after it stays separated.
        /// </summary>
        public static string NewVersion
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "检测到新版本";
                    case LCIDEnum.English:
                        return "Detected in the new version ";
                    default:
                        return "检测到新版本";
                }
            }
        }

        /// <summary>
        /// The quotes around OK are escaped inside the C# literal, so they appear in the displayed
        /// text.
        /// </summary>
        public static string UpdatePage
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "点击确认跳转到更新页面";
                    case LCIDEnum.English:
                        return "Please click \"OK\" to jump the update page.";
                    default:
                        return "点击确认跳转到更新页面";
                }
            }
        }

        public static string LoseConnect
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "网络连接超时";
                    case LCIDEnum.English:
                        return "Network connection timeout.";
                    default:
                        return "网络连接超时";
                }
            }
        }

        public static string SeverDown
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "服务器无响应";
                    case LCIDEnum.English:
                        return "Server no response.";
                    default:
                        return "服务器无响应";
                }
            }
        }

        public static string ShareFail
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "分享失败";
                    case LCIDEnum.English:
                        return "Share failed.";
                    default:
                        return "分享失败";
                }
            }
        }

        /// <summary>
        /// Quit confirmation prompt. The Chinese text asks whether to exit the game.
        /// </summary>
        public static string Exit
        {
            get
            {
                switch (LCID)
                {
                    case LCIDEnum.Chinese:
                        return "是否退出游戏";
                    case LCIDEnum.English:
                        return "Are you sure you want to quit?";
                    default:
                        return "是否退出游戏";
                }
            }
        }
    }
}
