/*
 * Wraps the Driver.dll exports for a hardware key behind the members of Encrypt. Each private
 * wrapper reads the instance fields dogCascade, dogPassword, dogAddr, dogBytes and dogData at call
 * time. It pins the fields the native call writes back and leaves that call's status in retCode,
 * so callers must set the fields first and read retCode before the next call. Convert hashes the
 * key's 32-bit answer with MD5. GetStatus and GetBrimeniaNo read big-endian 16-bit words at
 * addresses 16 and 18 under a second password, then put HTB_PWD back. Several interface members
 * return fixed values here.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace HtbTransform
{
    public class HtbEntry : Encrypt
    {
        /// <summary>
        /// Default password; the constructor loads it into both dogPassword and newPassword, and
        /// the alternate-password reads restore it afterwards.
        /// </summary>
        private const uint HTB_PWD = (uint)517518519;

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void Check_Dog(UInt16 Cascade, UInt32 Password, /* [out] */ UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void Read_Dog(UInt16 Cascade, UInt32 Password, UInt16 addr, UInt16 bytes, void* pdata, UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void Write_Dog(UInt16 Cascade, UInt32 Password, UInt16 addr, UInt16 bytes, void* pdata, UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void Convert_Dog(UInt16 Cascade, UInt32 Password, UInt16 bytes, void* pdata, void* pResult, UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void DisableShare_Dog(UInt16 Cascade, UInt32 Password, /*[out]*/UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void SetPassword_Dog(UInt16 Cascade, UInt32 Password, UInt32 InNewPassword, UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void SetCascade_Dog(UInt16 Cascade, UInt32 Password, UInt16 NewCascade, UInt32* lpRet);

        [DllImport("Driver.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern unsafe void GetCurrentNo_Dog(UInt16 Cascade,/* [out] */ UInt32* lpCurrentNo,/* [out] */UInt32* lpRet);

        /// <summary>
        /// Shared call parameters: dogAddr and dogBytes give the key memory range and dogData the
        /// buffer that gets pinned; every wrapper reads them when it runs.
        /// </summary>
        private UInt16 dogBytes;
        private UInt16 dogAddr;
        private UInt32 dogPassword;
        private UInt32 newPassword;
        private UInt32 dogResult;
        private UInt32 currentNo;
        private UInt16 dogCascade;
        private UInt16 newCascade;
        private byte[] dogData;
        /// <summary>
        /// Status of the most recent native call; 0 means success in every check below.
        /// </summary>
        private UInt32 retCode;
        /// <summary>
        /// Static, so each constructor replaces the one instance shared by all HtbEntry objects.
        /// </summary>
        private static MD5 md5;

        /// <summary>
        /// dogBytes and dogData keep their defaults, so the Read, Write and Convert paths must set
        /// them before their wrappers run.
        /// </summary>
        public HtbEntry()
        {
            dogAddr = 0;
            dogPassword = HTB_PWD;
            newPassword = HTB_PWD;
            dogCascade = 0;
            newCascade = 0;
            md5 = MD5.Create();
        }

        /// <summary>
        /// Asks whether the key answers to dogCascade and dogPassword; only retCode changes.
        /// </summary>
        private unsafe void CheckDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                Check_Dog(dogCascade, dogPassword, /*out*/ pRetCode);
            }
        }

        /// <summary>
        /// Pins dogData so the native side can fill dogBytes bytes from key address dogAddr; an
        /// empty dogData makes &amp;dogData[0] throw IndexOutOfRangeException before the call.
        /// </summary>
        private unsafe void ReadDog()
        {
            fixed (byte* p = &dogData[0])
            {
                fixed (UInt32* pRetCode = &retCode)
                {
                    Read_Dog(dogCascade, dogPassword, dogAddr, dogBytes, p, pRetCode);
                }
            }
        }

        /// <summary>
        /// Same pinning as ReadDog, but copies dogBytes bytes of dogData to key address dogAddr.
        /// </summary>
        private unsafe void WriteDog()
        {
            fixed (byte* p = &dogData[0])
            {
                fixed (UInt32* pRetCode = &retCode)
                {
                    Write_Dog(dogCascade, dogPassword, dogAddr, dogBytes, p, pRetCode);
                }
            }
        }

        /// <summary>
        /// Sends the first dogBytes bytes of dogData to the key and receives a 32-bit answer in
        /// dogResult.
        /// </summary>
        private unsafe void ConvertDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                fixed (UInt32* pResult = &dogResult)
                {
                    fixed (byte* pdata = &dogData[0])
                    {
                        Convert_Dog(dogCascade, dogPassword, dogBytes, pdata, pResult, pRetCode);
                    }

                }
            }
        }

        private unsafe void DisableShareDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                DisableShare_Dog(dogCascade, dogPassword, pRetCode);
            }
        }

        /// <summary>
        /// Changes the key password from dogPassword to newPassword; dogPassword itself is not
        /// updated here.
        /// </summary>
        private unsafe void SetPasswordDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                SetPassword_Dog(dogCascade, dogPassword, newPassword, pRetCode);
            }
        }

        /// <summary>
        /// Moves the key from cascade dogCascade to newCascade.
        /// </summary>
        private unsafe void SetCascadeDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                SetCascade_Dog(dogCascade, dogPassword, newCascade, pRetCode);
            }
        }

        /// <summary>
        /// Reads the key's serial into currentNo; this call takes no password.
        /// </summary>
        private unsafe void GetCurrentNoDog()
        {
            fixed (UInt32* pRetCode = &retCode)
            {
                fixed (UInt32* pCurrentNo = &currentNo)
                {
                    GetCurrentNo_Dog(dogCascade, pCurrentNo, pRetCode);
                }
            }
        }

        public bool IsPlug
        {
            get
            {
                lock (this)
                {
                    CheckDog();
                    if (retCode == 0) return true;
                    return false;
                }

            }
        }

        public string CurrentNo
        {
            get
            {
                // Returns the serial as decimal text, or an empty string when retCode is nonzero.
                lock (this)
                {
                    GetCurrentNoDog();
                    if (retCode == 0)
                    {
                        return currentNo.ToString();
                    }
                    return "";
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public String Convert(String data)
        {
            // Encoding.Default depends on the runtime and system settings, so the same string can
            // give different bytes on different machines.
            dogData = Encoding.Default.GetBytes(data);
            dogBytes = (UInt16)dogData.Length;
            // At most 60 bytes reach the key: a 100-byte input is converted on its first 60 bytes
            // only, so inputs sharing those bytes give the same result.
            if (dogBytes > 60) dogBytes = 60;

            ConvertDog();
            if (retCode == 0)
            {
                byte[] re = new byte[4];
                // Little-endian split: a dogResult of 0x12345678 gives bytes 78 56 34 12, which
                // are then hashed.
                re[0] = (byte)(dogResult & 0xff);
                re[1] = (byte)((dogResult >> 8) & 0xff);
                re[2] = (byte)((dogResult >> 16) & 0xff);
                re[3] = (byte)((dogResult >> 24) & 0xff);
                byte[] by = md5.ComputeHash(re);
                // Uppercase hex with the dashes removed, always 32 characters.
                return BitConverter.ToString(by).Replace("-", "");
            }
            return "";
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetStatus()
        {
            // The alternate password is built from the decimal digits of three constants and
            // converted to UInt32; the text comes from double.ToString, so it depends on the
            // current culture's decimal separator.
            UInt32 passwordOld = System.Convert.ToUInt32(3.141592653589793.ToString().Replace(".", "").Substring(0, 3) + 2.718281828459045.ToString().Replace(".", "").Substring(0, 3)
                + (((Math.Sqrt(5) - 1) / 2).ToString().Replace(".", "").Substring(0, 4)));
            SetPassWord(passwordOld);
            // Reads two bytes at address 16 without checking retCode, so a failed read returns the
            // buffer as the native call left it.
            byte[] bytes = ReadBytes(16, 2);
            // Restores HTB_PWD rather than the previous dogPassword, so a password set by
            // SetNewPassWord does not survive this call.
            SetPassWord(HTB_PWD);
            // Big-endian: bytes 0x01 0x11 give 273.
            return (bytes[0] << 8) + bytes[1];
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetNewImpMainStatus()
        {
            // Fixed 0 for this key type, as are the next two status getters.
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetNewImpMainAppendStatus()
        {
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetEdeTaxStatus()
        {
            return 0;
        }

        internal void SetPassWord(UInt32 pw)
        {
            dogPassword = pw;
        }

        /// <summary>
        /// Uses the current dogPassword to authorise the change, then switches dogPassword to pw
        /// even when retCode reports failure.
        /// </summary>
        internal uint SetNewPassWord(UInt32 pw)
        {
            newPassword = pw;
            SetPasswordDog();
            SetPassWord(pw);
            return retCode;
        }

        internal UInt32 Write(UInt16 addr, String data)
        {
            return Write(addr, Encoding.Default.GetBytes(data));
        }

        internal UInt32 Write(UInt16 addr, byte[] data)
        {
            dogAddr = addr;
            dogData = data;
            dogBytes = (UInt16)dogData.Length;
            // Clamps the write to the 200-byte area: addr 190 with 20 bytes writes only 10.
            if (dogBytes > (200 - addr))
            {
                dogBytes = (UInt16)(200 - addr);
            }
            WriteDog();
            return retCode;
        }

        internal byte[] ReadBytes(UInt16 addr, UInt16 len)
        {
            dogAddr = addr;
            dogBytes = len;
            // A fresh buffer on each call; len 0 makes the pin in ReadDog throw.
            dogData = new byte[len];
            ReadDog();
            return dogData;
        }

        internal String ReadString(UInt16 addr, UInt16 len)
        {
            return Encoding.Default.GetString(ReadBytes(addr, len));
        }

        /// <summary>
        /// Unlike CurrentNo, this takes no lock and returns currentNo whatever retCode is, so a
        /// failed call yields the last serial read, initially 0.
        /// </summary>
        public UInt32 GetCurrentNo()
        {
            GetCurrentNoDog();
            return currentNo;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetBrimeniaNo()
        {
            UInt32 passwordOld = System.Convert.ToUInt32(3.141592653589793.ToString().Replace(".", "").Substring(0, 3) + 2.718281828459045.ToString().Replace(".", "").Substring(0, 3)
                + (((Math.Sqrt(5) - 1) / 2).ToString().Replace(".", "").Substring(0, 4)));
            SetPassWord(passwordOld);
            byte[] bytes = ReadBytes(18, 2);
            SetPassWord(HTB_PWD);
            return (bytes[0] << 8) + bytes[1];
        }

        public int GetLimitedType()
        {
            return 1;
        }

        public byte[] GetLimitedData()
        {
            return null;
        }

        public DateTime GetDogTime()
        {
            // No time is read from the key; the local clock is returned.
            return DateTime.Now;
        }

        public bool SetDog(bool isEde, bool isImp, bool isMain)
        {
            // Bit flags: all three true give 0x111, stored as bytes 0x01 0x11 at address 16, the
            // word GetStatus reads back.
            int flag = 0;
            if (isEde) flag |= 0x100;
            if (isImp) flag |= 0x10;
            if (isMain) flag |= 0x1;
            byte[] data = new byte[2];
            data[0] = (byte)((flag & 65280) >> 8);
            data[1] = (byte)(flag & 255);
            // Written with the current dogPassword, whereas GetStatus reads this address with the
            // alternate one.
            dogAddr = 16;
            dogData = data;
            dogBytes = (UInt16)dogData.Length;
            if (dogBytes > (200 - dogAddr))
            {
                dogBytes = (UInt16)(200 - dogAddr);
            }
            WriteDog();
            // True is returned whatever retCode the write left.
            return true;
            
        }

        public bool SetLimite(byte[] data)
        {
            return false;
        }

        public string GetC2V()
        {
            return "";
        }

        public int SetV2C(string updateData)
        {
            return 0;
        }
    }
}
