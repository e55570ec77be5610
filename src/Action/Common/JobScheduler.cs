/*
 * Runs callbacks on a schedule from a Unity component: each job repeats every N frames or every N
 * milliseconds of real time, for a set number of runs or without limit, and may have a callback
 * when its runs are used up. AddJob, RemoveJob and Clear only queue requests in static lists.
 * Update first runs the due jobs from the job dictionary, then applies the pending clear, then the
 * removals, then the additions. Because of this order the dictionary is never changed while it is
 * being enumerated, and every change takes effect on the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The job lists are static, so every instance shares them, but each instance keeps its own
/// last-frame timestamp.
/// </summary>
public class JobScheduler : MonoBehaviour
{
    // 作业列表
    private static Dictionary<Action, JobData> _jobDict = new Dictionary<Action, JobData>();

    // 临时添加队列
    private static List<JobData> _tempJobToAddList = new List<JobData>();

    // 临时删除队列
    private static List<Action> _tempJobToRemoveList = new List<Action>();

    /// <summary>
    /// Set by Clear and acted on only after the current frame's jobs have run, so a Clear called
    /// from inside a job does not disturb the enumeration.
    /// </summary>
    private static bool _clearFlag = false;

    // 当前执行作业
    private static JobData _curExecuteJobData = null;

    // 上一次实时时间
    private int _lastRealTime;

    // 作业类型

    public enum EJobIntervalType
    {
        ByFrame,    // 按帧
        ByTime,     // 按时间
    }

    // 添加作业
    public static void AddJob(Action job, EJobIntervalType intervalType = EJobIntervalType.ByFrame, int interval = -1,
        int executeCount = 1, Action finishCallback = null, bool immediatelyExcute = false)
    {
        // 处理默认参数
        if (interval <= 0)
        {
            // An interval of zero or less falls back to a default: every frame for ByFrame jobs.
            if (intervalType == EJobIntervalType.ByFrame)
            {
                interval = 1;
            }
            else
            {
                // For ByTime jobs the default is 1000 ms, one run per second.
                interval = 1000;
            }
        }

        // 处理执行次数
        if (executeCount < -1)
        {
            // Any count below -1 becomes -1, which means the job repeats without limit.
            executeCount = -1;
        }

        // With immediatelyExcute the remaining interval starts at 0, so the job runs on its first
        // Update after being added instead of waiting a full interval.
        var jobData = new JobData()
        {
            JobAction = job,
            JobIntervalType = intervalType,
            Interval = interval,
            LeftExecuteCount = executeCount,
            LeftInterval = (immediatelyExcute ? 0 : interval),
            FinishCallback = finishCallback,
        };
        // The job is only queued here and is moved into the dictionary at the end of the next
        // Update; that is also when it gets its first countdown.
        _tempJobToAddList.Add(jobData);
    }

    // 删除作业
    public static void RemoveJob(Action job)
    {
        // The removal is deferred to the end of Update; removing an Action that is not scheduled
        // does nothing.
        _tempJobToRemoveList.Add(job);
    }

    // 删除当前执行作业
    public static void RemoveCurrentJob()
    {
        // The flag is read right after the job returns, so this works only when called from inside
        // the running job; the job is then queued for removal and its catch-up loop stops.
        if (_curExecuteJobData != null)
            _curExecuteJobData.RemoveFlag = true;
        else
            TKLog.LogError("RemoveCurrentJob Error");
    }

    // 清空
    public static void Clear()
    {
        _clearFlag = true;
        _tempJobToAddList.Clear();
        _tempJobToRemoveList.Clear();
    }

    // 初始化
    private void Start()
    {
        // Sets the baseline so that the first Update measures one frame, not the whole time since
        // startup.
        _lastRealTime = (int)(Time.realtimeSinceStartup * 1000f);
    }

    // 按帧执行
    private void Update()
    {
        int realTime = (int)(Time.realtimeSinceStartup * 1000f);
        // The real time elapsed since the last Update, in whole milliseconds; it is subtracted
        // only from ByTime jobs.
        var deltaTime = realTime - _lastRealTime;

        // 执行
        var iter = _jobDict.GetEnumerator();
        while (iter.MoveNext())
        {
            var pair = iter.Current;
            var jobData = pair.Value as JobData;

            if (jobData.JobIntervalType == EJobIntervalType.ByFrame)
            {
                // A ByFrame job counts down one per frame, whatever the frame's duration.
                jobData.LeftInterval--;
            }
            else
            {
                jobData.LeftInterval -= deltaTime;
            }

            // Runs the job once for every interval that has fully passed. Example: Interval 100,
            // LeftInterval 100, a 250 ms frame gives -150; run and add 100 to get -50; run and add
            // 100 to get 50. The job ran twice and kept its phase.
            while (jobData.LeftInterval <= 0)
            {
                try
                {
                    _curExecuteJobData = jobData;
                    jobData.JobAction();
                }
                catch (Exception e)
                {
                    TKLog.LogError(e.StackTrace + e.Message);
                    // A job that throws is queued for removal, but the code after this still
                    // updates its count and interval for this frame.
                    RemoveJob(jobData.JobAction);
                }
                finally
                {
                    _curExecuteJobData = null;
                }

                // Only positive counts are decremented, so a count of -1, and also 0, leaves the
                // job repeating.
                if (jobData.LeftExecuteCount > 0)
                {
                    // 处理执行次数
                    jobData.LeftExecuteCount--;
                    if (jobData.LeftExecuteCount <= 0)
                    {
                        // The last run queues the job for removal, calls the finish callback once
                        // and leaves the catch-up loop.
                        RemoveJob(jobData.JobAction);

                        // 执行完毕回调
                        if (jobData.FinishCallback != null)
                        {
                            try
                            {
                                jobData.FinishCallback();
                            }
                            catch(Exception e)
                            {
                                TKLog.LogError(e.StackTrace + e.Message);
                            }
                        }
                        break;
                    }
                }

                // RemoveFlag is set only through RemoveCurrentJob during this run.
                if (jobData.RemoveFlag)
                {
                    RemoveJob(jobData.JobAction);
                    break;
                }
                else
                {
                    // Adding the interval, rather than setting it, keeps leftover overshoot, so
                    // ByTime jobs do not drift.
                    jobData.LeftInterval += jobData.Interval;
                }
            }
        }
        _lastRealTime = realTime;

        // The clear runs before the queued additions are applied, so jobs added after Clear in the
        // same frame survive.
        if (_clearFlag)
        {
            _clearFlag = false;
            _jobDict.Clear();
        }

        // 安全删除
        if (_tempJobToRemoveList.Count > 0)
        {
            // The key is checked first, so removing a job that is not in the dictionary is a
            // no-op.
            for (int i = 0; i < _tempJobToRemoveList.Count; i++)
            {
                if (_jobDict.ContainsKey(_tempJobToRemoveList[i]))
                {
                    _jobDict.Remove(_tempJobToRemoveList[i]);
                }
            }
            _tempJobToRemoveList.Clear();
        }

        // 安全添加
        if (_tempJobToAddList.Count > 0)
        {
            for (int i = 0; i < _tempJobToAddList.Count; i++)
            {
                var job = _tempJobToAddList[i];
                // Jobs are keyed by their Action; adding the same delegate again replaces its
                // schedule, count and callback.
                if (_jobDict.ContainsKey(job.JobAction))
                {
                    _jobDict[job.JobAction] = job;
                }
                else
                {
                    _jobDict.Add(job.JobAction, job);
                }
            }
            _tempJobToAddList.Clear();
        }

    }

    // 作业数据
    private class JobData
    {
        /// <summary>
        /// Also the dictionary key, so two jobs with equal delegates cannot exist at the same time.
        /// </summary>
        public Action JobAction;                // 作业行为
        public EJobIntervalType JobIntervalType;// 作业类型
        public int Interval;                    // 间隔时间或间隔帧数
        public int LeftExecuteCount;            // 剩余执行次数
        /// <summary>
        /// In frames for ByFrame jobs and in milliseconds for ByTime jobs; at zero or below the job
        /// is due.
        /// </summary>
        public int LeftInterval;                // 剩余时间或剩余帧数
        public bool RemoveFlag;                 // 删除标志
        public Action FinishCallback;           // 执行完毕回调
    }
}
