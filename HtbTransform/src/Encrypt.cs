using System;

namespace HtbTransform
{
    /// <summary>
    /// 加密锁操作: what HtbEntry (Driver.dll) and SuperEntry (SuperDog) both answer, so Verify can
    /// work over whichever key is plugged in.
    /// </summary>
    public interface Encrypt
    {
        bool IsPlug { get; }

        string CurrentNo { get; }

        String Convert(String data);

        int GetStatus();

        int GetEdeTaxStatus();

        int GetBrimeniaNo();

        byte[] GetLimitedData();

        DateTime GetDogTime();

        bool SetLimite(byte[] data);
    }
}
