/*
 * Loads the config tables from Resources/Config/<TemplateClass> into CSVManager, one table a frame,
 * and then calls back. The preview table is loaded on its own when the preview starts.
 */
using System;
using System.Collections;
using UnityEngine;
using Core.CSV;
using Core.Managers;

public static class CSVTemplate
{
    public static void Init(Action done)
    {
        CoroutineManager.StartCoroutine(LoadAll(done));
    }

    public static void ReadTemplatePreview(Action done)
    {
        CoroutineManager.StartCoroutine(Load<TemplatePreview>(done));
    }

    private static IEnumerator LoadAll(Action done)
    {
        yield return CoroutineManager.StartCoroutine(Load<TemplateCastleMap>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateRoom>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateDefense>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateMilitary>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateMissile>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateBullet>(null));
        yield return CoroutineManager.StartCoroutine(Load<TemplateShop>(null));
        done();
    }

    private static IEnumerator Load<T>(Action done) where T : new()
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + typeof(T).Name);
        yield return null;
        CSVManager.GetInstance().ReadCsv<T>(asset.text);
        if (done != null)
        {
            done();
        }
    }
}
