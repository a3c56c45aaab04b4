/*
 * Base for a component with a start/stop lifecycle held in m_CurrentState. Start and Stop announce
 * the transition through Notifier, move to Starting or Stopping and call the subclass's StartApp
 * or StopApp. OnStart and OnStop, which subclasses can call, record Started or Stopped, announce
 * it and raise the matching event. Initialize only forwards to InitializeApp and leaves the state
 * unchanged.
 */
using System;

namespace RENBEMEX.Common
{
    public abstract class AppBlock
    {
        public event System.EventHandler Started;
        public event System.EventHandler Stopped;
        public event System.EventHandler NewsStarted;
        public char m_DECORATOR = '=';
        public AppBlockState m_CurrentState = AppBlockState.Stopped; //By default create in the stopped state.
        public void Initialize(object args)
        {
            InitializeApp(args);
        }


        protected abstract void InitializeApp(object args);
        protected abstract void StartApp();
        protected abstract void StopApp();


        /// <summary>
        /// Calling Start when already Started does not restart: OnStart(false) re-announces and
        /// raises Started again, and the second check then skips. In the Starting or Initialized
        /// state Start does nothing.
        /// </summary>
        public void Start()
        {
            if (m_CurrentState == AppBlockState.Started)
            {
                OnStart(false);
            }
            if (m_CurrentState != AppBlockState.Started && m_CurrentState != AppBlockState.Starting && m_CurrentState != AppBlockState.Initialized)
            {
                Notifier.Notify("");
                Notifier.Notify(GetCaption(AppBlockState.Starting));
                m_CurrentState = AppBlockState.Starting;
                StartApp();
            }
        }

        public void Stop()
        {
            if (m_CurrentState != AppBlockState.Stopped && m_CurrentState != AppBlockState.Stopping)
            {
                Notifier.Notify(GetCaption(AppBlockState.Stopping));
                m_CurrentState = AppBlockState.Stopping;
                StopApp();
            }
        }

        /// <summary>
        /// For AppName "Feed" and Started the text is "=======Feed Started" (19 characters), padded
        /// on the right with m_DECORATOR to 40. The leading run is always '=', and captions longer
        /// than 40 are not cut.
        /// </summary>
        public String GetCaption(AppBlockState state)
        {
            var status = new string('=', 7) + AppName + " " + state.ToString();
            return status.PadRight(40, m_DECORATOR);
        }
        protected virtual void OnStart(bool News)
        {
            m_CurrentState = AppBlockState.Started;
            Notifier.Notify(GetCaption(AppBlockState.Started));
            // NewsStarted is raised only when News is true and it has subscribers; otherwise
            // Started is raised, so News true with no NewsStarted handlers falls through to
            // Started.
            if (NewsStarted != null & News == true) NewsStarted(this, null);
            else if (Started != null) Started(this, null);
        }

        protected virtual void OnStop()
        {
            m_CurrentState = AppBlockState.Stopped;
            Notifier.Notify(GetCaption(AppBlockState.Stopped));
            if (Stopped != null) Stopped(this, null);
        }

        public abstract String AppName { get; }
    }
}
