/*
 * DoWork subscribes Uninit to UnInitEvent and then initializes CADAnalysiser; RequestStop invokes
 * the event, which quits the CAD instance and unsubscribes itself.
 */
using System;

namespace Tool.CADAnalysisTool
{
    public delegate Boolean UnInitDelegate();

    public class Worker
    {
        public UnInitDelegate UnInitEvent;

        public void DoWork()
        {
            //设置
            UnInitEvent += Uninit;
            CADAnalysiser.Init();
        }

        public bool Uninit()
        {
            CADAnalysiser.UnInit();
            UnInitEvent -= Uninit;
            return true;
        }

        public void RequestStop()
        {
            UnInitEvent();
        }
    }
}
