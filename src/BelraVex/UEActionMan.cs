/*
 * Tracks an entity's actions by channel: mDicChannel holds each channel's active action and its
 * queue, and mDicActionLayer lists the action names the model defines. Lookups scan every channel,
 * and GetCurActiveChannelAction picks the active action on the highest-valued channel, so a skill
 * outranks a move and death outranks all. PlayAction, QueueAction and PreLoad refuse names absent
 * from mDicActionLayer and return false. Stopping marks the action's LifeOver and clears the slot;
 * the forced variants also empty the queue.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// The actions of a model, played on channels (UEACTIONLAYER): one active action per channel
    /// with a queue behind it.
    /// </summary>
    public class UEActionMan
    {
        Dictionary<UEACTIONLAYER, UEActionChannel> mDicChannel = new Dictionary<UEACTIONLAYER, UEActionChannel>();
        // the actions the model data defines, by name, with their channel
        Dictionary<string, UEACTIONLAYER> mDicActionLayer = new Dictionary<string, UEACTIONLAYER>();

        public Dictionary<UEACTIONLAYER, UEActionChannel> GetActionChannelMap()
        {
            // Returns the live map, not a copy, so changes made by callers alter this manager's
            // channels.
            return mDicChannel;
        }

        /// <summary>
        /// The active action of the highest channel that has one.
        /// </summary>
        public UEEntityAction GetCurActiveChannelAction()
        {
            UEEntityAction cur = null;
            UEACTIONLAYER curLayer = UEACTIONLAYER.STANDBY_LAYER;
            // Dictionary order is not channel order, so the layer value is compared: with
            // DEATH_LAYER (3) and MOVE_LAYER (1) both active, the death action wins whichever is
            // enumerated first.
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> each in mDicChannel)
            {
                if (each.Value.ActiveAct != null && (cur == null || each.Key > curLayer))
                {
                    cur = each.Value.ActiveAct;
                    curLayer = each.Key;
                }
            }
            return cur;
        }

        /// <summary>
        /// The active or queued action of that name.
        /// </summary>
        public UEEntityAction GetAction(string actionname)
        {
            // Within a channel the active action is checked before its queue, but channels are
            // visited in dictionary order, so a name present on two channels returns whichever
            // channel comes first.
            foreach (UEActionChannel channel in mDicChannel.Values)
            {
                if (channel.ActiveAct != null && channel.ActiveAct.ActName == actionname)
                {
                    return channel.ActiveAct;
                }
                for (int i = 0; i < channel.QueuedActs.Count; i++)
                {
                    if (channel.QueuedActs[i].ActName == actionname)
                    {
                        return channel.QueuedActs[i];
                    }
                }
            }
            return null;
        }

        public bool PlayAction(UEActionParam param)
        {
            // Only actions the model data defines can play.
            if (param == null || string.IsNullOrEmpty(param.actName) || !mDicActionLayer.ContainsKey(param.actName))
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool QueueAction(UEActionParam param)
        {
            // Only actions the model data defines can play.
            if (param == null || string.IsNullOrEmpty(param.actName) || !mDicActionLayer.ContainsKey(param.actName))
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool PreLoad(string actionname)
        {
            if (string.IsNullOrEmpty(actionname) || !mDicActionLayer.ContainsKey(actionname))
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool PreLoadByBranch(int branch, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            // With no defined actions there is nothing to preload, so the call returns false.
            if (mDicActionLayer.Count == 0)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Plays the channel's action again from its start.
        /// </summary>
        public void RecoverChannelActionForce(UEACTIONLAYER layer)
        {
            UEActionChannel channel;
            // A channel absent from the map or with no active action leaves nothing to replay.
            if (!mDicChannel.TryGetValue(layer, out channel) || channel.ActiveAct == null)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public bool StopActionByName(string name)
        {
            foreach (UEActionChannel channel in mDicChannel.Values)
            {
                // Only the first matching active action stops; queued actions with that name stay
                // queued.
                if (channel.ActiveAct != null && channel.ActiveAct.ActName == name)
                {
                    channel.ActiveAct.LifeOver = true;
                    channel.ActiveAct = null;
                    return true;
                }
            }
            return false;
        }

        public void StopChannelAction(UEACTIONLAYER layer)
        {
            UEActionChannel channel;
            if (mDicChannel.TryGetValue(layer, out channel) && channel.ActiveAct != null)
            {
                channel.ActiveAct.LifeOver = true;
                channel.ActiveAct = null;
            }
        }

        /// <summary>
        /// Stops the channel's action and drops its queue.
        /// </summary>
        public void StopChannelActionForce(UEACTIONLAYER layer)
        {
            UEActionChannel channel;
            if (mDicChannel.TryGetValue(layer, out channel))
            {
                // StopChannelAction ends the active action first, then the queue is dropped, so no
                // queued action is left to take the slot.
                StopChannelAction(layer);
                channel.QueuedActs.Clear();
            }
        }

        public void StopAllChannelAction()
        {
            // Iterates a copy of the keys so the stop calls run over a fixed set of channels.
            List<UEACTIONLAYER> layers = new List<UEACTIONLAYER>(mDicChannel.Keys);
            for (int i = 0; i < layers.Count; i++)
            {
                StopChannelActionForce(layers[i]);
            }
        }

        public void StopChannelExceptDeath()
        {
            List<UEACTIONLAYER> layers = new List<UEACTIONLAYER>(mDicChannel.Keys);
            for (int i = 0; i < layers.Count; i++)
            {
                // The death channel keeps its action and queue, so a dying entity still plays its
                // death action while the others stop.
                if (layers[i] != UEACTIONLAYER.DEATH_LAYER)
                {
                    StopChannelActionForce(layers[i]);
                }
            }
        }
    }
}
