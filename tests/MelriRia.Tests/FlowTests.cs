using System.Collections.Generic;
using FlowCanvas;
using FlowCanvas.Nodes;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>Flow graphs of the project's own nodes (tweens, Get Tween Target/Value, Wait), run by an owner through the frame loop.</summary>
    public class FlowTests : EngineTest
    {
        // The editor's pieces that the graphs join the project's nodes with: an "On Start" event, a call of
        // Go.addTween on a Tween output, and a sink that records what reaches it.
        sealed class FlowPlayer : GraphOwner<FlowScript> {}

        sealed class Begin : EventNode
        {
            FlowOutput m_Out;
            protected override void RegisterPorts() { m_Out = AddFlowOutput("Out"); }
            public override void OnGraphStarted() { m_Out.Call(Flow.New); }
        }

        sealed class PlayTween : FlowControlNode
        {
            protected override void RegisterPorts()
            {
                var tween = AddValueInput<GoTween>("Tween");
                var next = AddFlowOutput("Out");
                AddFlowInput("In", f => { Go.addTween(tween.value); next.Call(f); });
            }
        }

        sealed class Record<T> : FlowControlNode
        {
            public readonly List<T> log = new List<T>();
            protected override void RegisterPorts()
            {
                var value = AddValueInput<T>("Value");
                AddFlowInput("In", f => log.Add(value.value));
            }
        }

        static void Set(FlowNode node, string port, object value) { ((ValueInput)node.GetInputPort(port)).serializedValue = value; }

        static void Connect(FlowNode from, string output, FlowNode to, string input)
        {
            BinderConnection.Create(from.GetOutputPort(output), to.GetInputPort(input));
        }

        static FlowPlayer Owner(FlowScript graph, string name)
        {
            var player = new GameObject(name).AddComponent<FlowPlayer>();
            player.graph = graph;
            return player;
        }

        /// <summary>Start plays a Position Tween; On Complete hands the target through Get Tween Target and a Wait to the end.</summary>
        [Fact]
        public void ATweenStartedByTheGraphMovesItsTargetThenFinishesThroughOnComplete()
        {
            var graph = new FlowScript();
            var begin = graph.AddNode<Begin>();
            var play = graph.AddNode<PlayTween>();
            var move = graph.AddNode<PositionTween>();
            var getTarget = graph.AddNode<GetTweenTarget<Transform>>();
            var wait = graph.AddNode<Wait>();
            var done = graph.AddNode<Record<Transform>>();
            var mover = Owner(graph, "mover").transform;
            Set(move, "Target", mover);
            Set(move, "Position", new Vector3(3f, 0f, 0f));
            Set(move, "Duration", 0.5f);
            Set(move, "Config", new GoTweenConfig());
            Set(wait, "Time", 0.25f);
            Connect(begin, "Out", play, "In");
            Connect(move, "Tween", play, "Tween");
            Connect(move, "On Complete", getTarget, "In");
            Connect(getTarget, "Out", wait, "In");
            Connect(wait, "Out", done, "In");
            Connect(getTarget, "Target", done, "Value");

            EngineLoop.Run(18);
            Assert.InRange(mover.position.x, 0.5f, 2.5f);
            Assert.Empty(done.log);

            EngineLoop.Run(24); // the tween has ended, the Wait not yet
            Assert.Equal(3f, mover.position.x, 3);
            Assert.Empty(done.log);

            EngineLoop.Run(20);
            Assert.Equal(new[] { mover }, done.log);
        }

        /// <summary>An Integer Tween counts through Get Tween Value: On Begin sees the start, On Value each change.</summary>
        [Fact]
        public void AnIntegerTweenReportsItsStartOnBeginAndEachNewValueOnValue()
        {
            var graph = new FlowScript();
            var begin = graph.AddNode<Begin>();
            var play = graph.AddNode<PlayTween>();
            var count = graph.AddNode<IntegerTween>();
            var read = graph.AddNode<GetTweenValue<int>>();
            var shown = graph.AddNode<Record<int>>();
            Set(count, "Start Value", 5);
            Set(count, "End Value", 45);
            Set(count, "Duration", 0.25f);
            Set(count, "Config", new GoTweenConfig());
            Connect(begin, "Out", play, "In");
            Connect(count, "Tween", play, "Tween");
            Connect(count, "On Begin", read, "In");
            Connect(count, "On Value", read, "In");
            Connect(read, "Out", shown, "In");
            Connect(read, "Value", shown, "Value");
            Owner(graph, "counter");

            EngineLoop.Run(30);

            Assert.Equal(5, shown.log[0]);
            Assert.True(shown.log.Count > 3);
            for (int i = 1; i < shown.log.Count; i++) Assert.True(shown.log[i] > shown.log[i - 1]);
            // The node's property is relative: End Value is added to Start Value.
            Assert.Equal(50, shown.log[shown.log.Count - 1]);
        }

        /// <summary>A Math Expression reads a minus at the start or after another operator as a sign, left to right as ever.</summary>
        [Fact]
        public void AMathExpressionReadsAMinusWithNoOperandBeforeItAsASign()
        {
            var graph = new FlowScript();
            var math = graph.AddNode(new MathExpression { expression = "-a+3*-2" });
            Set(math, "a", 5d);

            Assert.Equal(4d, ((ValueOutput)math.GetOutputPort("Value")).GetValue());
        }

        /// <summary>Break stops a running Wait: Out is not called; In starts it again.</summary>
        [Fact]
        public void BreakStopsAWaitWithoutCallingOut()
        {
            var graph = new FlowScript();
            var wait = graph.AddNode<Wait>();
            var done = graph.AddNode<Record<int>>();
            Set(wait, "Time", 0.1f);
            Connect(wait, "Out", done, "In");
            Owner(graph, "waiter");
            EngineLoop.Step();

            ((FlowInput)wait.GetInputPort("In")).pointer(Flow.New);
            EngineLoop.Run(3);
            ((FlowInput)wait.GetInputPort("Break")).pointer(Flow.New);
            EngineLoop.Run(20);
            Assert.Empty(done.log);

            ((FlowInput)wait.GetInputPort("In")).pointer(Flow.New);
            EngineLoop.Run(20);
            Assert.Single(done.log);
        }
    }
}
