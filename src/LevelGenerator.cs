/*
 * Builds a level from its number: it removes the last build's obstacles, picks a colour set and
 * lays obstacles evenly along a track that lengthens with the level. It sets some obstacles moving
 * and puts the finish at the end. Start builds the level after the saved current one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡生成：颜色组合、赛道长度、障碍物、终点
/// </summary>
public class LevelGenerator : MonoSingleMode<LevelGenerator>
{
    //0~9 敌人颜色，10 友方颜色
    public Material[] materials;
    public static int ColorCombIndex;
    //终点
    public FinishEffect Finish;
    //赛道长度
    public float LevelLength;
    List<GameObject> mObstacles = new List<GameObject>();

    void Start()
    {
        CreateLevel(GameManager.GetCurLevel() + 1);
    }

    /// <summary>
    /// 生成关卡，levelNumber 从1开始
    /// </summary>
    public void CreateLevel(int levelNumber)
    {
        Debug.Log("生成关卡：" + levelNumber);
        foreach (GameObject obstacle in mObstacles)
        {
            Destroy(obstacle);
        }
        mObstacles.Clear();

        //颜色组合
        ColorCombIndex = (levelNumber - 1) % 10;
        // The set index is (levelNumber - 1) % 10, so levels 1 and 11 share set 0.
        PlatfromColorManage.mInstance.ChangePlatfromColorMaterial(ColorCombIndex);

        //赛道随关卡变长
        LevelLength = 40f + levelNumber * 2f;
        // Level 1 gives a track 42 long with 5 obstacles; level 10 gives 60 and 7.
        int count = 5 + levelNumber / 5;
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject("Obstacle" + i);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<Rigidbody>();
            Obstacle obstacle = go.AddComponent<Obstacle>();
            //每三个有一个友方
            obstacle.setColor(i % 3 == 2, null);
            obstacle.setScale(Vector3.one * Random.Range(0.8f, 1.5f));
            // With a length of 42 and 5 obstacles, the z values are 7, 14, 21, 28 and 35, so no
            // obstacle sits at the start or the finish.
            go.transform.position = new Vector3(Random.Range(-2f, 2f), 0.5f, LevelLength * (i + 1) / (count + 1));
            //部分障碍物会动
            if (i % 4 == 1)
            {
                go.AddComponent<Move>().moveLimit = new Vector3(2f, 0f, 0f);
            }
            else if (i % 4 == 3)
            {
                obstacle.SetMotionElements(0, Random.Range(0, 360), 10, i % 3, 2, 90);
            }
            mObstacles.Add(go);
        }
        Finish.transform.position = new Vector3(0f, 0f, LevelLength);
    }
}
