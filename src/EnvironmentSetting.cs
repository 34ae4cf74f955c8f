/*
 * Switches the scene between configured environments. Each environment supplies a skybox, an
 * obstacle color, materials handed to RoadMgr, and a list of light/deep color pairs for two shared
 * pillar element materials. Awake publishes the component as Instance. Start and the L key call
 * the public SetEnvironment, which steps currentEnvIndex and applies that environment with a
 * random color pair. It then lets SetCurLevelPEColorTest overwrite the two pillar element
 * materials with a cycling pair. RoadMgr.Instance must already be set when these run, because
 * materials are written into it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class EnvSet
{
	[Header("天空盒材质")]
	public Material skyMaterial;
	[Header("柱子颜色系列")]
	public List<PillarElementColor> peColors;
	[Header("障碍物颜色")]
	public Color obstacleColor;
	[Header("通关奖励材质")]
	public Material passAwardMT;
	[Header("柱子材质")]
	public Material pillarMT;
}

[Serializable]
public class PillarElementColor
{
	// 浅色
	public Color lightColor;
	public Color lightEmissionColor;
	[Range(0f, 1f)]
	public float lightmetallic;
	[Range(0f, 1f)]
	public float lightsmoothness;
	// 深色
	public Color deepColor;
	public Color deepEmissionColor;
	[Range(0f, 1f)]
	public float deepmetallic;
	[Range(0f, 1f)]
	public float deepsmoothness;
}

public class EnvironmentSetting : MonoBehaviour
{
	public static EnvironmentSetting Instance = null;

	public List<EnvSet> listEnvSet;
	[Header("天空盒")]
	public Skybox skyBox;
	[Header("PE_01材质球")]
	public Material pillarElementMT_01;
	[Header("PE_02材质球")]
	public Material pillarElementMT_02;
	[Header("障碍物材质球")]
	public Material ObstacleMT;
	/// <summary>
	/// The index is incremented before first use, so with three environments the first Start
	/// applies index 4 % 3 = 1.
	/// </summary>
	public int currentEnvIndex = 3;
	[HideInInspector]
	public RoadType _roadType;

	public PillarElementColor GetCurPEColor
	{
		get
		{
			return _curPEColors;
		}
	}
	/// <summary>
	/// The setters refresh only lightColor and deepColor of this object; its emission, metallic and
	/// smoothness fields keep their inspector values.
	/// </summary>
	public PillarElementColor _curPEColors;

	/// <summary>
	/// Counts SetCurLevelPEColorTest calls so that successive calls walk through an environment's
	/// color pairs; with four pairs, calls 0 to 5 pick pairs 0, 1, 2, 3, 0, 1.
	/// </summary>
	int colorCallCount = 0;

	private void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// 修改环境
		SetEnvironment();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.L))
		{
			SetEnvironment();
		}
		if (Input.GetKeyDown(KeyCode.M))
		{
			// Reapplies a pair from the current environment and advances the pair cycle, leaving
			// the skybox, RoadMgr materials and obstacle color unchanged.
			SetCurLevelPEColorTest(currentEnvIndex % listEnvSet.Count);
		}
	}

	public void SetEnvironment()
	{
		currentEnvIndex++;
		Debug.LogError("currentEnvIndex " + currentEnvIndex);
		// The modulo keeps the ever-growing counter inside the list, so environments are visited
		// in order and wrap around.
		SetEnvironment(currentEnvIndex % listEnvSet.Count);
		// Integer Random.Range excludes 5 and yields 0 to 4, and % Count keeps the value in the
		// list; with three environments a draw of 4 maps to 1. This runs after
		// SetEnvironment(int), so its pair replaces the random pair just applied to the two pillar
		// element materials.
		SetCurLevelPEColorTest(UnityEngine.Random.Range(0, 5)%listEnvSet.Count);
	}

	public void SetCurLevelPEColorTest(int iEnvIndex)
	{
		// 角色 柱子颜色
		EnvSet envSet = listEnvSet[iEnvIndex];
		// An environment whose peColors list is empty makes this modulo throw.
		int colorIndex = colorCallCount % envSet.peColors.Count;
		_curPEColors.lightColor = envSet.peColors[colorIndex].lightColor;
		_curPEColors.deepColor = envSet.peColors[colorIndex].deepColor;
		// 修改角色颜色
		pillarElementMT_01.color = _curPEColors.lightColor;
		// _EmissionColor, _Metallic and _Glossiness are Standard shader properties; light values
		// go to material 01 and deep values to material 02.
		pillarElementMT_01.SetColor("_EmissionColor", envSet.peColors[colorIndex].lightEmissionColor);
		pillarElementMT_01.SetFloat("_Metallic", envSet.peColors[colorIndex].lightmetallic);
		pillarElementMT_01.SetFloat("_Glossiness", envSet.peColors[colorIndex].lightsmoothness);
		pillarElementMT_02.color = _curPEColors.deepColor;
		pillarElementMT_02.SetColor("_EmissionColor", envSet.peColors[colorIndex].deepEmissionColor);
		pillarElementMT_02.SetFloat("_Metallic", envSet.peColors[colorIndex].deepmetallic);
		pillarElementMT_02.SetFloat("_Glossiness", envSet.peColors[colorIndex].deepsmoothness);

		colorCallCount++;
	}

	/// <summary>
	/// 修改环境的天空盒、曲板和柱子的颜色
	/// </summary>
	/// <param name="iEnvIndex">环境ID</param>
	void SetEnvironment(int iEnvIndex)
	{
		//环境的天空盒
		EnvSet envSet = listEnvSet[iEnvIndex];
		skyBox.material = envSet.skyMaterial;
		//环境的通关奖励材质
		RoadMgr.Instance._passAwardMT = envSet.passAwardMT;
		//环境的柱子材质
		RoadMgr.Instance._pillarMT = envSet.pillarMT;
		//环境的柱子颜色是随机的
		int randColorindex = UnityEngine.Random.Range(0, envSet.peColors.Count);
		_curPEColors.lightColor = envSet.peColors[randColorindex].lightColor;
		_curPEColors.deepColor = envSet.peColors[randColorindex].deepColor; 
		// 修改角色颜色
		pillarElementMT_01.color = _curPEColors.lightColor;
		pillarElementMT_01.SetColor("_EmissionColor", envSet.peColors[randColorindex].lightEmissionColor);
		pillarElementMT_01.SetFloat("_Metallic", envSet.peColors[randColorindex].lightmetallic);
		pillarElementMT_01.SetFloat("_Glossiness", envSet.peColors[randColorindex].lightsmoothness);
		pillarElementMT_02.color = _curPEColors.deepColor;
		pillarElementMT_02.SetColor("_EmissionColor", envSet.peColors[randColorindex].deepEmissionColor);
		pillarElementMT_02.SetFloat("_Metallic", envSet.peColors[randColorindex].deepmetallic);
		pillarElementMT_02.SetFloat("_Glossiness", envSet.peColors[randColorindex].deepsmoothness);
		// 障碍物颜色
		ObstacleMT.color = envSet.obstacleColor;
	}
}
