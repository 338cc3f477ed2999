using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using RVO;
using Vector2 = RVO.Vector2;

/// <summary>
/// 250 agents start on a circle of radius 200, and each heads for the point opposite its start.
/// </summary>
public class ExampleCircle : MonoBehaviour
{

    Simulator simulator;

    List<Vector2> goals = new List<Vector2>();

    public GameObject prefab;

    public float timeStep = 0.25f;

    /// <summary>
    /// Despite the name, this is the wait in seconds between simulation steps.
    /// </summary>
    public float FPS = 0.01f;

    Dictionary<int, MoveController> agents = new Dictionary<int, MoveController>();
    
    void Awake()
    {
        simulator = Simulator.Instance;
    }
    
    void Start()
    {
        SetupScenario(simulator);
        StartCoroutine(OnUpdate());
    }

     IEnumerator OnUpdate()
    {
        // do-while runs at least one step before goals are checked.
        do
        {
            UpdateVisualization(simulator);
            SetPreferredVelocities(simulator);
            simulator.doStep();

            yield return new WaitForSeconds(FPS);
        }
        while (!ReachedGoal(simulator));
    }
    
    void SetupScenario(Simulator simulator)
    {
        /* Specify the global time step of the simulation. */
        simulator.setTimeStep(timeStep);

        /* Specify the default parameters for agents that are subsequently added. */
        simulator.setAgentDefaults(15.0f, 10, 10.0f, 10.0f, 1.5f, 2.0f, new Vector2(50.0f, 50.0f));

        /*
         * Add agents, specifying their start position, and store their goals on the
         * opposite side of the environment.
         */
        for (int i = 0; i < 250; ++i)
        {
            var go = (GameObject)Instantiate(prefab);
            var ctl = go.AddComponent<MoveController>();
            ctl.id = i;

            // Agent i starts at angle i*2π/250. For example, i=0 starts at (200,0) and its goal is
            // (-200,0).
            simulator.addAgent(200.0f * new Vector2(Mathf.Cos(i * 2.0f * Mathf.PI / 250.0f), 
                                                    Mathf.Sin(i * 2.0f * Mathf.PI / 250.0f)));
            // Agents get ids 0..249 in the order they are added, so i indexes both goals and
            // agents.
            goals.Add(-simulator.getAgentPosition(i));
            
            var pos = simulator.getAgentPosition(i);
            ctl.Move(pos.x(), pos.y());

            agents.Add(i, ctl);
        }
    }

    void UpdateVisualization(Simulator simulator)
    {
        Debug.Log(simulator.getGlobalTime());
        /* Output the current position of all the agents. */
        for (int i = 0; i < simulator.getNumAgents(); ++i)
        {
            var ctl = agents[i];
            var pos = simulator.getAgentPosition(i);
            ctl.Move(pos.x(), pos.y());
        }
    }

    void SetPreferredVelocities(Simulator simulator)
    {
        /*
         * Set the preferred velocity to be a vector of unit magnitude (speed) in the
         * direction of the goal.
         */
        for (int i = 0; i < simulator.getNumAgents(); ++i)
        {
            Vector2 goalVector = goals[i] - simulator.getAgentPosition(i);

            // A goal vector longer than 1 is scaled to length 50. Within 1 unit the raw offset is
            // used, so agents slow as they arrive.
            if (Mathf.Sqrt(goalVector * goalVector) > 1.0f)
            {
                goalVector = goalVector / Mathf.Sqrt(goalVector * goalVector) * 50.0f;
            }

            simulator.setAgentPrefVelocity(i, goalVector);
        }
    }

    /*
     * Returns true if all agents have reached their goals.
     */
    bool ReachedGoal(Simulator simulator)
    {
        /* Check if all agents have reached their goals. */
        for (int i = 0; i < simulator.getNumAgents(); ++i)
        {
            // Compares squared distance with squared radius, so no square root is needed. A goal
            // is reached within one agent radius.
            if ((simulator.getAgentPosition(i) - goals[i]) * (simulator.getAgentPosition(i) - goals[i]) > simulator.getAgentRadius(i) * simulator.getAgentRadius(i))
            {
                return false;
            }
        }

        return true;
    }
}
