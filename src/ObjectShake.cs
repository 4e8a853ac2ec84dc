/*
 * Jitters a transform's local position around where it was at Init. Each frame it adds a random
 * offset within a sphere of radius shakeAmount, and when the shake time runs out it restores the
 * position and stops.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour
{
    public Transform camTransform;
    private float _shake;
    private float _shakeAmount = 0.7f;
    private float _decreaseFactor = 1.0f;
    private Vector3 originalPos;
    private bool bEnable;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    public void Init(float shake, float shakeAmount)
    {
        if (!bEnable)
        {
            originalPos = camTransform.localPosition;
        }
        bEnable = true;
        _shake = shake;
        _shakeAmount = shakeAmount;
    }

    void Update()
    {
        if(!bEnable)
        {
            return;
        }
        if (_shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * _shakeAmount;
            _shake -= Time.deltaTime * _decreaseFactor;
        }
        else
        {
            _shake = 0f;
            camTransform.localPosition = originalPos;
            bEnable = false;
        }
    }
}
