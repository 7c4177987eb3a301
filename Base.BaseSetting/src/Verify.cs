/*
 * Provides a static front over HtbTransform.Verify for the protection lock. The static constructor
 * starts two timers and calls RunConvert once at once, so the first use of any Verify member
 * starts this polling. RunConvert then runs every 60 s after a 2 s delay, and CheckConvert every
 * 120 s after a 5 s delay. IsTryVersion makes several members return fixed answers without asking
 * the lock. CheckWebVerify asks a SOAP web service, and CheckDog applies per-KID switches from
 * lists kept by SystemPathConfig.
 */
using System;
using System.IO;
using Base.BaseData;
using System.Net;
using HtbTransform;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Base.BaseSetting
{
    /// <summary>
    /// 加密锁系统验证操作
    /// </summary>
    public static class Verify
    {
        /// <summary>
        /// 是否是试用版
        /// </summary>
        public static bool IsTryVersion = false;

        /// <summary>
        /// 执行定时器
        /// </summary>
        private static readonly System.Threading.Timer runTimer;

        /// <summary>
        /// 检查定时器
        /// </summary>
        private static readonly System.Threading.Timer checkTimer;

        static Verify()
        {
            // The timers live in static fields, so they stay referenced for the process lifetime
            // and are not collected. Times are in milliseconds.
            runTimer = new System.Threading.Timer(HtbTransform.Verify.RunConvert, null, 2000, 60000);
            checkTimer = new System.Threading.Timer(HtbTransform.Verify.CheckConvert, null, 5000, 120000);
            HtbTransform.Verify.RunConvert(null);
        }

        /// <summary>
        /// 获取加密锁类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static DefineEnum.DogType getDogType()
        {
            // The Synchronized attribute makes calls to the static methods marked with it run one
            // at a time, locking on the Verify type.
            DefineEnum.DogType dogType = DefineEnum.DogType.NULL;

            int status = 0;

            if (Verify.IsTryVersion)
            {
                // Trial mode forces status 256, so the result carries the EDE flag without
                // querying the lock.
                status = 256;
            }
            else
            {
                status = HtbTransform.Verify.GetStatus();
            }

            // Only the 256 bit maps to a type. Any status without it gives NULL.
            if ((status & 256) > 0)
            {
                dogType |= DefineEnum.DogType.EDE;
            }

            return dogType;
        }

        /// <summary>
        /// 获取加密锁的税务标志状态
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static bool getEdeTaxFlag()
        {
            bool rst = false;
            int status = HtbTransform.Verify.GetTaxStatus();
            if ((status & 256) > 0)
            {
                rst = true;
            }

            return true;

        }

        /// <summary>
        /// 判断加密锁是否可用
        /// </summary>
        public static bool IsPlug
        {
            get
            {
                // Trial mode reports the lock as present without calling the library.
                if (IsTryVersion) return true;
                return HtbTransform.Verify.IsPlugIn;
            }
        }

        /// <summary>
        /// 获取当前是否上锁
        /// </summary>
        public static bool IsAvailable
        {
            get
            {
                if (IsTryVersion) return true;
                return HtbTransform.Verify.IsAvailable;
            }
        }

        /// <summary>
        /// 获取当前加密锁的KID
        /// </summary>
        public static string GetCurrentNo
        {
            // Unlike the flags around it, this is not overridden in trial mode.
            get { return HtbTransform.Verify.GetCurrentNo; }
        }

        /// <summary>
        /// 获取厂商是否超时
        /// </summary>
        public static bool IsOverTime
        {
            get
            {
                if (IsTryVersion) return false;
                return HtbTransform.Verify.IsOverTime;
            }
        }

        /// <summary>
        /// 校验web服务器数据
        /// </summary>
        public static bool CheckWebVerify(string softName, string macAddress, long minutes, bool reset)
        {
            try
            {
                // Arguments are inserted without escaping, so a value containing < or & makes
                // LoadXml throw and the method return false.
                string soapEnv = "<?xml version=\"1.0\" encoding=\"utf-8\"?> \n";
                soapEnv += "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"";
                soapEnv += " xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\"";
                soapEnv += " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";
                soapEnv += " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"> \n";
                soapEnv += "<SOAP-ENV:Body> \n";
                soapEnv += "<m:CheckVerify xmlns:m=\"http://tempuri.org/\"> \n";
                soapEnv += "<m:softName>" + softName + "</m:softName>\n";
                soapEnv += "<m:clientMac>" + macAddress + "</m:clientMac>\n";
                soapEnv += "<m:minutes>" + minutes.ToString() + "</m:minutes>\n";
                soapEnv += "<m:reset>" + reset.ToString().ToLower() + "</m:reset>\n";
                soapEnv += "</m:CheckVerify>\n";
                soapEnv += "</SOAP-ENV:Body> \n";
                soapEnv += "</SOAP-ENV:Envelope> \n";

                System.Xml.XmlDocument soapRequest = new System.Xml.XmlDocument();
                // The text is parsed and then saved to a stream, which writes the bytes in the
                // utf-8 encoding declared in the XML header and in the Content-Type.
                soapRequest.LoadXml(soapEnv);

                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                soapRequest.Save(stream);

                System.Net.HttpWebRequest webRequest
                    = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://verify.example/Service.asmx");

                webRequest.Method = "POST";
                webRequest.ContentType = "text/xml;charset=utf-8";
                webRequest.Headers.Add("SOAPAction", "http://tempuri.org/CheckVerify");
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                byte[] postByte = stream.ToArray();
                // ContentLength must be set before GetRequestStream is called.
                webRequest.ContentLength = postByte.Length;

                System.IO.Stream senderStream = webRequest.GetRequestStream();
                senderStream.Write(postByte, 0, postByte.Length);
                senderStream.Close();

                System.IO.StreamReader sr = new System.IO.StreamReader(webRequest.GetResponse().GetResponseStream());
                string soapResult = sr.ReadToEnd();
                sr.Close();

                // Success is a plain substring match on that exact element text. Any other reply,
                // including true formatted differently, gives false.
                if (soapResult.Contains("<CheckVerifyResult>true</CheckVerifyResult>"))
                    return true;
                else
                    return false;
            }
            catch
            {
                // Network errors, HTTP error statuses thrown by GetResponse and parse errors all
                // give false, the same as a refusal.
                return false;
            }
        }

        /// <summary>
        /// 检查专有加密锁
        /// </summary>
        public static bool CheckDog()
        {
            try
            {
                string kid = Verify.GetCurrentNo;

                // Without a KID there is no lock entry to apply, so the check passes.
                if (kid.IsBlank())  // KID为空，则忽略转换
                {
                    return true;
                }

                List<string> listOpen = new List<string>();
                List<string> listClose = new List<string>();

                // Unlike a blank KID, failing to load the lists counts as failure.
                if (!SystemPathConfig.LoadSpecDogList(ref listOpen, ref listClose))
                {
                    return false;
                }

                if (listOpen.Contains(kid))
                {
                    // Each list entry is used once: the KID is removed after it is applied, and
                    // the shortened lists are written back. If the KID is in both lists, open is
                    // applied first and close second, so the limit ends off.
                    HtbTransform.Verify.SetLimite(true);
                    listOpen.Remove(kid);
                }

                if (listClose.Contains(kid))
                {
                    HtbTransform.Verify.SetLimite(false);
                    listClose.Remove(kid);
                }

                // The result is whether saving the lists succeeded, even when the KID was in
                // neither list.
                return SystemPathConfig.SetSpecDogList(listOpen, listClose);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取厂商申请软件(数据接口1)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static string GetC2V()
        {
            return HtbTransform.Verify.GetC2V();
        }

        /// <summary>
        /// 写入厂商的更新数据(数据接口2)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static int SetV2C(string updateData)
        {
            return HtbTransform.Verify.SetV2C(updateData);
        }
    }
}
