/*
 * Placeholder scene state whose init only runs the base setup, while its UI, shutdown and
 * per-frame loop do nothing.
 */
using UnityEngine;

class NoneScene : BaseScene
{
    public NoneScene() { _sceneType = E_SceneType.e_NoneSence; }

    public override void init()
    {
        base.init();

        initUI();
    }

    public override void initUI()
    {
    }

    public override void shutdown()
    {
    }

    public override void loop()
    {
    }

}
