/*
 * Shakes a Cinemachine virtual camera for a set time by setting the Perlin noise gains. Awake
 * caches the noise component, Start clears any shake, ShakeCamera sets the gains and starts the
 * timer, and Update counts down and calls StopShake at zero.
 */
using Cinemachine;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private CinemachineVirtualCamera cinemachineVirtualCamera;
    [SerializeField] private float amplitudeGain, frequencyGain,shakeTime;
    private float timer;
    private CinemachineBasicMultiChannelPerlin _cbmcp;

    private void Awake(){
        cinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
        _cbmcp = cinemachineVirtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    public void Start(){
        StopShake();
    }

    public void ShakeCamera(){
        _cbmcp.m_AmplitudeGain = amplitudeGain;
        _cbmcp.m_FrequencyGain = frequencyGain;
        // Calling ShakeCamera during a shake restarts the full duration rather than adding to it.
        timer = shakeTime;
    }

    public void StopShake(){
        _cbmcp.m_AmplitudeGain = 0f;
        _cbmcp.m_FrequencyGain = 0f;
        timer = 0f;
    }

    private void Update(){
        // At zero the timer is idle, so Update does no work until the next ShakeCamera.
        if(timer > 0f){
            timer-=Time.deltaTime;
            if(timer <= 0f){
                StopShake();
            }
        }
    }
}
