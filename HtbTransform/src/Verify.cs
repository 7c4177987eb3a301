using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace HtbTransform
{
    /// <summary>
    /// 加密锁验证: picks the key that is plugged in (SuperDog first, then the Driver.dll key) and
    /// answers for it. With no key the SuperDog entry answers: not plugged, no number, status 0.
    /// </summary>
    public static class Verify
    {
        private static readonly SuperDogEntry superDog = new SuperDogEntry();
        private static readonly HtbEntry htb = new HtbEntry();
        private static Encrypt entry = superDog;
        private static string challenge = "";
        private static string answer = "";
        private static bool available;

        /// <summary>
        /// 执行转换: finds the plugged key and has it transform fresh random data. The key is
        /// available when it answered.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RunConvert(object state)
        {
            entry = superDog.IsPlug ? superDog : htb.IsPlug ? (Encrypt)htb : superDog;
            challenge = Guid.NewGuid().ToString("N");
            answer = entry.Convert(challenge);
            available = answer != "";
        }

        /// <summary>
        /// 检查转换: the key must give the same answer again, so a key pulled or swapped since
        /// RunConvert is no longer available.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CheckConvert(object state)
        {
            available = answer != "" && entry.Convert(challenge) == answer;
        }

        /// <summary>
        /// 获取加密锁状态
        /// </summary>
        public static int GetStatus()
        {
            return entry.GetStatus();
        }

        /// <summary>
        /// 获取加密锁的税务标志状态
        /// </summary>
        public static int GetTaxStatus()
        {
            return entry.GetEdeTaxStatus();
        }

        /// <summary>
        /// 加密锁是否插着
        /// </summary>
        public static bool IsPlugIn
        {
            get { return entry.IsPlug; }
        }

        /// <summary>
        /// 加密锁是否通过转换校验
        /// </summary>
        public static bool IsAvailable
        {
            get { return available; }
        }

        /// <summary>
        /// 当前加密锁的KID, "" with no key
        /// </summary>
        public static string GetCurrentNo
        {
            get { return entry.CurrentNo; }
        }

        /// <summary>
        /// 是否超时: the key's limit data is a flag byte and the end date as "yyyyMMdd". A limited
        /// key is over time once the key's clock passes the date, or when the date is unreadable.
        /// Keys without limit data (the Driver.dll key) are never over time.
        /// </summary>
        public static bool IsOverTime
        {
            get
            {
                byte[] data = entry.GetLimitedData();
                if (data == null || data[0] == 0) return false;
                DateTime end;
                return !DateTime.TryParseExact(System.Text.Encoding.ASCII.GetString(data, 1, 8), "yyyyMMdd",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out end) || entry.GetDogTime().Date > end;
            }
        }

        /// <summary>
        /// 设置时限: turns the limit flag on or off and keeps the end date. SetLimite writes from
        /// offset 16, so the status and number in front of the limit data are written back as read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SetLimite(bool limite)
        {
            byte[] limited = entry.GetLimitedData();
            if (limited == null) return;
            int status = entry.GetStatus(), no = entry.GetBrimeniaNo();
            byte[] data = new byte[16 + limited.Length];
            data[0] = (byte)(status >> 8);
            data[1] = (byte)status;
            data[2] = (byte)(no >> 8);
            data[3] = (byte)no;
            limited.CopyTo(data, 16);
            data[16] = (byte)(limite ? 1 : 0);
            entry.SetLimite(data);
        }

        /// <summary>
        /// 获取厂商申请数据(C2V). Only SuperDog keys are updated this way, also when the feature is
        /// not yet licensed and so the key does not log in.
        /// </summary>
        public static string GetC2V()
        {
            return superDog.GetC2V();
        }

        /// <summary>
        /// 写入厂商的更新数据(V2C); 0 on success, else the key's error code
        /// </summary>
        public static int SetV2C(string updateData)
        {
            return superDog.SetV2C(updateData);
        }
    }
}
