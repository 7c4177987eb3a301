// Plain stand-in for the SafeNet SuperDog API (a device): only the members HtbTransform.SuperEntry calls, each answering as when no key is plugged in.
using System;

namespace SuperDog
{
    public enum DogStatus
    {
        StatusOk = 0,
        DogNotFound = 1
    }

    public class DogFeature
    {
        public static DogFeature FromFeature(int feature)
        {
            return new DogFeature();
        }
    }

    /// <summary>
    /// A data file of the key; with no key its session is never logged in.
    /// </summary>
    public class DogFile
    {
        public int FilePos { get; set; }

        public bool IsLoggedIn()
        {
            return false;
        }

        public DogStatus Read(byte[] buffer, int offset, int count)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Write(byte[] buffer, int offset, int count)
        {
            return DogStatus.DogNotFound;
        }
    }

    /// <summary>
    /// A session on one feature of the key. No key is found: no login, no key number, no data.
    /// </summary>
    public class Dog
    {
        public static string KeyInfo
        {
            get { return "<dogformat format=\"keyinfo\"/>"; }
        }

        public Dog(DogFeature feature)
        {
        }

        public DogStatus Login(string vendorCode, string scope)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Logout()
        {
            return DogStatus.DogNotFound;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public DogStatus GetTime(ref DateTime time)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus GetSessionInfo(string format, ref string info)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Encrypt(byte[] data)
        {
            return DogStatus.DogNotFound;
        }

        public DogFile GetFile(int fileId)
        {
            return new DogFile();
        }

        public static DogStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            return DogStatus.DogNotFound;
        }

        public static DogStatus Update(string updateData, ref string ackData)
        {
            return DogStatus.DogNotFound;
        }
    }
}
