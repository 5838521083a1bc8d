// Stand-in for the Spine runtime's Unity components (Spine.Unity): hold their data, draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class AtlasAssetBase : Object
    {
        public void Clear()
        {
        }
    }

    public class SkeletonDataAsset : Object
    {
        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];

        public void Clear()
        {
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public void Initialize(bool overwrite)
        {
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public float timeScale = 1f;
    }

    public class SkeletonGraphic : Graphic
    {
        public SkeletonDataAsset skeletonDataAsset;

        public void Initialize(bool overwrite)
        {
        }
    }

    public class SkeletonUtility : MonoBehaviour
    {
        // SkeletonUtilityConstraint lives in src (another assembly), so constraints are taken as MonoBehaviour.
        public void RegisterConstraint(MonoBehaviour constraint)
        {
        }

        public void UnregisterConstraint(MonoBehaviour constraint)
        {
        }
    }

    public class SkeletonUtilityBone : MonoBehaviour
    {
    }
}
