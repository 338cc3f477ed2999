/*
 * Component holding the serialized shake holders; the controller reads them through the property
 * to find shakes by id.
 */
namespace mud.camera
{
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class CameraShakeManager : MonoBehaviour
    {
        public CameraShakeInfoHolder[] cameraShakeInfoHolders;

        public CameraShakeInfoHolder[] CameraShakeInfoHolders
        {
            get
            {
                return this.cameraShakeInfoHolders;
            }
            set
            {
                this.cameraShakeInfoHolders = value;
            }
        }
    }
}
