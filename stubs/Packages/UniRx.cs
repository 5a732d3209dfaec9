// Stand-in for the UniRx package (not its code): the calls AudioManager makes, handed on to
// System.Reactive, with a main-thread scheduler on virtual time advanced by each frame's unscaled time.
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<Unit> ReturnUnit()
        {
            return System.Reactive.Linq.Observable.Return(Unit.Default);
        }

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime, IScheduler scheduler)
        {
            return System.Reactive.Linq.Observable.Delay(source, dueTime, scheduler);
        }
    }

    public static class Scheduler
    {
        private static HistoricalScheduler ignoreTimeScale = new HistoricalScheduler();

        static Scheduler()
        {
            Engine.frameUpdated += () => ignoreTimeScale.AdvanceBy(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
            Engine.restarted += () => ignoreTimeScale = new HistoricalScheduler();
        }

        /// <summary>
        /// Runs its work on the frame loop, after the unscaled time it waits for.
        /// </summary>
        public static IScheduler MainThreadIgnoreTimeScale
        {
            get { return ignoreTimeScale; }
        }
    }

    public static class DisposableExtensions
    {
        /// <summary>
        /// Disposes when the component is destroyed.
        /// </summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            component.onDestroy += disposable.Dispose;
            return disposable;
        }
    }
}
