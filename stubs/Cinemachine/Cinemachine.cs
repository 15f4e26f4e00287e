// Stand-in for Cinemachine's virtual camera and its noise stage, which only hold their settings
// here (no renderer is rebuilt). Written for this project; it is not Cinemachine's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineComponentBase { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain;
        public float m_FrequencyGain;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private readonly List<CinemachineComponentBase> stages = new List<CinemachineComponentBase>();

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            T stage = new T();
            stages.Add(stage);
            return stage;
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => stages.OfType<T>().FirstOrDefault();
    }
}
