// Stand-in for the game's login server, player channel: Home — gold, stamina, share/ad rewards, purchase check, gift codes, items and weapons.
using System;
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        partial void RegisterHome()
        {
            On(e_basePlayerMsg.e_basemsg_addgold, (s, me, jo) =>
            {
                int n = Int(jo, "gold");
                // addGold's handler takes "gold" even beside an error (an absent one zeroes the client's gold)
                if (n <= 0) { Reply(s, e_basePlayerMsg.e_basemsg_addgold, J("errormsg", "金币数量不对", "gold", me.gold + "")); return; }
                me.gold += n;
                Reply(s, e_basePlayerMsg.e_basemsg_addgold, J("gold", me.gold + ""));
            });
            On(e_basePlayerMsg.e_basemsg_deletegold, (s, me, jo) =>
            {
                int n = Int(jo, "gold");
                if (n < 0) { Error(s, e_basePlayerMsg.e_basemsg_deletegold, "金币数量不对"); return; }
                if (me.gold < n) { Reply(s, e_basePlayerMsg.e_basemsg_deletegold, J("errormsg", "金币不足", "gold", me.gold + "")); return; }
                me.gold -= n;
                Reply(s, e_basePlayerMsg.e_basemsg_deletegold, J("gold", me.gold + ""));
            });
            On(e_basePlayerMsg.e_basemsg_gettili, (s, me, jo) => { RefreshDay(me); Reply(s, e_basePlayerMsg.e_basemsg_gettili, Tili(me)); });
            On(e_basePlayerMsg.e_basemsg_addtili, (s, me, jo) =>
            {
                int n = Int(jo, "tili");
                if (n <= 0) { Error(s, e_basePlayerMsg.e_basemsg_addtili, "体力数量不对"); return; }
                me.buy_tili += n;
                Reply(s, e_basePlayerMsg.e_basemsg_addtili, Tili(me));
            });
            On(e_basePlayerMsg.e_basemsg_deletetili, (s, me, jo) =>
            {
                RefreshDay(me);
                int n = Int(jo, "tili");
                if (me.LimitTili != 1)
                {
                    if (n < 0 || me.tili + me.buy_tili < n) { Error(s, e_basePlayerMsg.e_basemsg_deletetili, "体力不足"); return; }
                    int free = Math.Min(me.tili, n);
                    me.tili -= free;
                    me.buy_tili -= n - free;
                }
                Reply(s, e_basePlayerMsg.e_basemsg_deletetili, Tili(me));
            });
            On(e_basePlayerMsg.e_basemsg_limitTili, (s, me, jo) =>
            {
                // three share and three ad rewards a day
                RefreshDay(me);
                bool share = jo["share"] != null && jo["share"].Type == JTokenType.Boolean && (bool)jo["share"];
                bool ad = jo["guanggao"] != null && jo["guanggao"].Type == JTokenType.Boolean && (bool)jo["guanggao"];
                if (share && me.shareCount < 3) { me.shareCount++; Reply(s, e_basePlayerMsg.e_basemsg_limitTili, J("data", "sharesuccess")); }
                else if (ad && me.adCount < 3) { me.adCount++; Reply(s, e_basePlayerMsg.e_basemsg_limitTili, J("data", "guanggaosuccess")); }
                else Error(s, e_basePlayerMsg.e_basemsg_limitTili, "今日次数已用完");
            });
            // no store to verify a receipt against: a purchase is never confirmed
            On(e_basePlayerMsg.e_androidpay, (s, me, jo) => Error(s, e_basePlayerMsg.e_androidpay, "支付验证失败"));
            On(e_basePlayerMsg.e_iospay, (s, me, jo) => Error(s, e_basePlayerMsg.e_iospay, "支付验证失败"));
            On(e_basePlayerMsg.e_duihuanmacheck, (s, me, jo) =>
            {
                string code = (Str(jo, "cdkey") ?? string.Empty).Trim();
                KeyValuePair<int, string> gift;
                if (!m_giftCodes.TryGetValue(code, out gift)) { Error(s, e_basePlayerMsg.e_duihuanmacheck, "兑换码不存在"); return; }
                if (!me.usedCodes.Add(code.ToUpperInvariant())) { Error(s, e_basePlayerMsg.e_duihuanmacheck, "兑换码已使用"); return; }
                me.gold += gift.Key;
                JObject r = new JObject();
                if (gift.Key > 0) r["gold"] = gift.Key + "";
                if (gift.Value != null) r["pifu"] = gift.Value;
                Reply(s, e_basePlayerMsg.e_duihuanmacheck, r);
            });
            On(e_basePlayerMsg.e_basemsg_LimitWeapon, (s, me, jo) => Reply(s, e_basePlayerMsg.e_basemsg_LimitWeapon, J("data", WeekFreeWeapons())));
            On(e_basePlayerMsg.e_basemsg_duihuanWeapon, (s, me, jo) =>
            {
                JArray ids = new JArray();
                foreach (JObject it in Items(me, "weapon")) ids.Add(int.Parse((string)it["id"]));
                Reply(s, e_basePlayerMsg.e_basemsg_duihuanWeapon, J("data", ids));
            });
            On(e_basePlayerMsg.e_basemsg_additem, (s, me, jo) =>
            {
                string type = Str(jo, "type_item") ?? "weapon";
                int num = Int(jo, "num_item");
                if (num <= 0) { Error(s, e_basePlayerMsg.e_basemsg_additem, "数量不对"); return; }
                AddItem(me, type, Int(jo, "id_item"), num);
                Reply(s, e_basePlayerMsg.e_basemsg_additem, J("data", Items(me, type)));
            });
            On(e_basePlayerMsg.e_basemsg_removeitem, (s, me, jo) =>
            {
                string type = Str(jo, "type_item") ?? "weapon";
                int id = Int(jo, "id_item"), num = Int(jo, "num_item");
                Dictionary<int, int> map;
                int have = 0;
                if (me.items.TryGetValue(type, out map)) map.TryGetValue(id, out have);
                if (num <= 0 || have < num) { Error(s, e_basePlayerMsg.e_basemsg_removeitem, "道具不足"); return; }
                AddItem(me, type, id, -num);
                Reply(s, e_basePlayerMsg.e_basemsg_removeitem, J("data", Items(me, type)));
            });
            On(e_basePlayerMsg.e_basemsg_readitem, (s, me, jo) => Reply(s, e_basePlayerMsg.e_basemsg_readitem, J("data", Items(me, null))));
            On(e_basePlayerMsg.e_basemsg_updateitem, (s, me, jo) => Reply(s, e_basePlayerMsg.e_basemsg_updateitem, J("data", Items(me, null))));
            On(e_basePlayerMsg.e_basemsg_updateWeapon, (s, me, jo) =>
                Reply(s, e_basePlayerMsg.e_basemsg_updateWeapon, J("data", Items(me, Str(jo, "weapon_type") ?? "weapon"))));
        }

        static JObject Tili(PlayerAccount a)
        {
            return J("tili", a.tili + "", "buy_tili", a.buy_tili + "", "LimitTili", a.LimitTili + "");
        }

        /// <summary>A player's items of one type (all types for null) as [{id, num}].</summary>
        static JArray Items(PlayerAccount a, string type)
        {
            JArray list = new JArray();
            foreach (var t in a.items)
                if (type == null || t.Key == type)
                    foreach (var it in t.Value) list.Add(J("id", it.Key + "", "num", it.Value));
            return list;
        }

        /// <summary>This week's free main weapon (a gun) and secondary weapon (a melee weapon), by week number.</summary>
        static JArray WeekFreeWeapons()
        {
            List<int> guns = new List<int>(), melee = new List<int>();
            foreach (E_WeaponType w in Enum.GetValues(typeof(E_WeaponType)))
            {
                if (w == E_WeaponType.None || w == E_WeaponType.e_weapon_jd_fu_num || w >= E_WeaponType.e_weapon_num) continue;
                if (w < E_WeaponType.e_weapon_jd_fu_num) guns.Add((int)w); else melee.Add((int)w);
            }
            int week = (int)((DateTime.Today - new DateTime(2000, 1, 3)).TotalDays / 7);
            return new JArray(guns[week % guns.Count], melee[week % melee.Count]);
        }
    }
}
