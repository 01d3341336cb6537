using System.Collections.Generic;

namespace ET
{
	/// <summary>
	/// Waits on the frame clock (UnityEngine.Time.time), ticked by its update system.
	/// </summary>
	public class TimerComponent: Entity
	{
		public static TimerComponent Instance;

		private readonly List<(float time, ETTask task)> timers = new List<(float, ETTask)>();
		private List<ETTask> frames = new List<ETTask>();

		/// <summary>
		/// Completes once the frame clock has advanced by ms milliseconds.
		/// </summary>
		public ETTask WaitAsync(long ms)
		{
			ETTask task = ETTask.Create();
			this.timers.Add((UnityEngine.Time.time + ms / 1000f, task));
			return task;
		}

		/// <summary>
		/// Completes on the next tick.
		/// </summary>
		public ETTask WaitFrameAsync()
		{
			ETTask task = ETTask.Create();
			this.frames.Add(task);
			return task;
		}

		public void Update()
		{
			List<ETTask> frames = this.frames;
			this.frames = new List<ETTask>();
			float now = UnityEngine.Time.time;
			List<(float time, ETTask task)> due = this.timers.FindAll(t => t.time <= now);
			this.timers.RemoveAll(t => t.time <= now);
			foreach (ETTask task in frames)
			{
				task.SetResult();
			}
			foreach ((float time, ETTask task) timer in due)
			{
				timer.task.SetResult();
			}
		}
	}

	[ObjectSystem]
	public class TimerComponentAwakeSystem: AwakeSystem<TimerComponent>
	{
		public override void Awake(TimerComponent self)
		{
			TimerComponent.Instance = self;
		}
	}

	[ObjectSystem]
	public class TimerComponentUpdateSystem: UpdateSystem<TimerComponent>
	{
		public override void Update(TimerComponent self)
		{
			self.Update();
		}
	}
}
