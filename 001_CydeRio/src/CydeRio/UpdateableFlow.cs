/*
 * A controller keeps the running flows. AddFlow registers a flow, gives it the controller and
 * calls Enter, and RemoveFlow calls Exit only for a flow it held. Adding one flow twice enters it
 * twice and needs two removals to exit it twice.
 */
using System.Collections.Generic;

namespace CydeRio
{
    public abstract class UpdateableFlow
    {
        protected UpdateableFlowController mController;

        public abstract void Enter();

        public abstract void Exit();

        public void SetController(UpdateableFlowController aController)
        {
            mController = aController;
        }
    }

    public class UpdateableFlowController
    {
        protected List<UpdateableFlow> mFlows = new List<UpdateableFlow>();

        public void AddFlow(UpdateableFlow aFlow)
        {
            mFlows.Add(aFlow);
            aFlow.SetController(this);
            aFlow.Enter();
        }

        public void RemoveFlow(UpdateableFlow aFlow)
        {
            // Only a flow that is still running is exited.
            if (mFlows.Remove(aFlow))
            {
                aFlow.Exit();
            }
        }
    }
}
