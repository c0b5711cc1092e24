-- The hall app's script for its slot room (the host of SC_LuaSlotGame): it wires the room's
-- buttons, starts and stops the reels, hands them the slot server's answer to each spin, and runs
-- the bonus the player picks. The answers are the fixed turns below, played in order; the reels,
-- lines, win tiers and free spins shown from them are the component's.
local Slot = {}

local BET = 100

-- Cells are 15 symbol ids, row by row (0-9 plain, 10 scatter, 11 bonus); a line is the zero-based
-- payline id with how many reels from the left it hits.
local TURNS = {
    { cellList = { 0, 4, 6, 1, 7,   2, 2, 2, 5, 3,   8, 1, 3, 0, 4 },
      lineList = { { id = 1, hits = 3 } }, win = 150 },
    { cellList = { 7, 7, 7, 7, 7,   3, 0, 5, 1, 2,   4, 6, 1, 8, 0 },
      lineList = { { id = 0, hits = 5 } }, win = 4000 },
    { cellList = { 10, 3, 2, 6, 10,   1, 4, 10, 0, 5,   6, 8, 3, 2, 7 },
      win = 0,
      free = { info = {
          { cell = { 1, 5, 0, 2, 6,   3, 3, 3, 3, 8,   4, 7, 1, 0, 2 }, link = { { id = 1, hits = 4 } }, win = 300 },
          { cell = { 2, 6, 4, 8, 0,   1, 0, 7, 5, 3,   6, 2, 8, 4, 1 }, win = 0 } } } },
    { cellList = { 3, 11, 0, 11, 5,   8, 2, 11, 1, 6,   4, 7, 2, 0, 3 }, win = 0, bonusNum = 3 },
    { cellList = { 5, 1, 8, 3, 0,   2, 6, 0, 7, 4,   9, 3, 5, 1, 6 }, win = 0 },
}

-- The two bonus games of the book: the whirlpool (id 0) redraws reels 2 to 4, the dragon (id 1)
-- respins reels 1, 3 and 5.
local BONUS = {
    [0] = { cellList = { 3, 9, 9, 9, 5,   8, 9, 9, 9, 6,   4, 9, 9, 9, 3 },
            lineList = { { id = 0, hits = 4 }, { id = 1, hits = 4 } }, win = 800 },
    [1] = { cellList = { 6, 11, 6, 11, 6,   6, 2, 6, 1, 6,   6, 7, 6, 0, 6 }, win = 0 },
}

local reels, room, listener, tween, object
local turn = 0
local inBonus = false

-- The server's answer as the component reads it: the bet, how many bonus symbols fell, and its
-- win and free-spin total through functions.
local function answer(t)
    t.bet = BET
    t.bonusNum = t.bonusNum or 0
    t.getBetWin = function() return t.win end
    if t.free ~= nil then
        t.getFreeTotalWin = function()
            local total = 0
            for _, round in ipairs(t.free.info) do
                total = total + round.win
            end
            return total
        end
    end
    return t
end

local function copy(t)
    local c = {}
    for k, v in pairs(t) do
        c[k] = type(v) == "table" and copy(v) or v
    end
    return c
end

function Slot.start(obj, slotGame, eventListener, luaTween, unityObject)
    room, reels, listener, tween, object = obj, slotGame, eventListener, luaTween, unityObject
    reels:Init("slotgame.ab", "slot_bigwin.ab", "slot_megawin.ab", "slot_book.ab", room)
    local spin = listener.Get(room.transform:Find("Spin_Button").gameObject)
    -- Held down, the button starts the auto spin; a tap spins, or stops the reels that spin.
    spin.onPress = function(go, down)
        if down then
            reels:onPressDown()
        else
            reels:onPressUp()
        end
    end
    spin.onClick = function(go)
        if reels.m_bAuto then
            reels:setNoAuto()
        elseif reels:isStart() then
            reels:onStop()
        else
            Slot.spin()
        end
    end
end

function Slot.spin()
    if not reels:isReady() or reels:isStart() then
        return
    end
    if inBonus then
        inBonus = false
        reels:doBonusOk()
    end
    reels:onStart()
    turn = turn % #TURNS + 1
    reels:setResult(answer(copy(TURNS[turn])))
end

function Slot.onAutoSpin()
    Slot.spin()
end

-- The book offers the two bonus games; the chosen one starts once the book has faded out.
function Slot.showBonus()
    local book = room.transform:Find("bonus_book").gameObject
    for id, name in pairs({ [0] = "Whirlpool", [1] = "Dragon" }) do
        listener.Get(book.transform:Find(name).gameObject).onClick = function(go)
            tween.DOFade(book, 0, 0.3, false, 0, function()
                object.Destroy(book)
                inBonus = true
                local bonus = answer(copy(BONUS[id]))
                bonus.id = id
                reels:startBonus(bonus)
            end)
        end
    end
end

return Slot
