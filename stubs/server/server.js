// Stand-in for the game's socket.io server. Clients emit "req" {en, data}; every answer and push is
// "res" {en, data, err, msg}. Wallets, tickets, withdrawals and the round clock live in memory.
// Settings by environment: PORT (3000), ROUND_SECONDS (120), SPIN_SECONDS (8), COMMISSION (0.05),
// DRAWS (comma list of the next results, then random). Users come from users.json beside this file.
// Its own plain win rules, per stake: a cell (a, b, c) on the drawn digit of its position pays 9x,
// straight (all three in order) 900x, box (the three digits in any order) 150x, a matching pair
// 90x (front_pair AB, back_pair BC, split_pair AC, any_two any of the three).
'use strict';
const { Server } = require('socket.io');
const users = require('./users.json');

const PORT = Number(process.env.PORT || 3000);
const ROUND = Number(process.env.ROUND_SECONDS || 120);
const SPIN = Number(process.env.SPIN_SECONDS || 8);
const COMMISSION = Number(process.env.COMMISSION || 0.05);
const draws = (process.env.DRAWS || '').split(',').map(s => s.trim()).filter(s => /^\d{3}$/.test(s));
const PAY = { cell: 9, straight: 900, box: 150, pair: 90 };

const two = n => String(n).padStart(2, '0');
const clock = d => `${two(d.getHours())}:${two(d.getMinutes())}:${two(d.getSeconds())}`;
const day = d => `${two(d.getDate())}-${two(d.getMonth() + 1)}-${d.getFullYear()}`;
const parseDay = s => {
  const m = /^(\d{1,2})-(\d{1,2})-(\d{4})$/.exec(String(s || ''));
  return m ? new Date(Number(m[3]), Number(m[2]) - 1, Number(m[1])) : null;
};
const randomId = () => Array.from({ length: 10 }, () => 'ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789'[Math.floor(Math.random() * 36)]).join('');
const randomDraw = () => String(Math.floor(Math.random() * 1000)).padStart(3, '0');

// Users' live state, by user name.
let nextId = 1;
const players = new Map(users.map(u => [u.user_name, {
  ...u, _id: `U${nextId++}`, socket: null, auto_claim: true, tickets: [],
  transactions: [{ _id: `T${nextId++}`, withdraw_id: '', createdAt: `${day(new Date())} ${clock(new Date())}`, status: 'success', trnx_amount: u.chips }],
}]));

// The round clock: round k takes bets from start + k*(ROUND+SPIN), draws ROUND seconds later and
// declares SPIN seconds after that, when round k+1 opens.
const start = Date.now();
const roundOf = t => Math.floor((t - start) / ((ROUND + SPIN) * 1000));
const drawAt = k => new Date(start + (k * (ROUND + SPIN) + ROUND) * 1000);
const history = Array.from({ length: 10 }, (_, i) => `${randomDraw()}|${clock(new Date(start - (10 - i) * (ROUND + SPIN) * 1000))}`);
let round = 0;
const timerLeft = () => Math.max(0, Math.ceil((drawAt(round) - Date.now()) / 1000));
const spinning = () => Date.now() >= drawAt(round).getTime();

const io = new Server(PORT, { cors: { origin: '*' } });
const send = (socket, en, data = {}, err = false, msg = '') => socket.emit('res', { en, data, err, msg });
const wallet = p => p.socket && send(p.socket, 'UPDATED_WALLET', { chips: p.chips });
const room = () => [...players.values()].filter(p => p.socket && p.inGame);

function scheduleRound() {
  setTimeout(() => {
    const result = draws.shift() || randomDraw();
    room().forEach(p => send(p.socket, 'PICK_THREE_SPIN', { win_number: result }));
    setTimeout(() => declare(round, result), SPIN * 1000);
  }, drawAt(round) - Date.now());
}

function declare(k, result) {
  history.shift();
  history.push(`${result}|${clock(drawAt(k))}`);
  round = k + 1;
  for (const p of players.values()) {
    let won = 0;
    for (const t of p.tickets.filter(t => t.round === k && t.status === 0)) {
      t.result_card = result;
      t.total_win_amount = winOf(t.card_details, result);
      t.status = t.total_win_amount > 0 ? (t.auto_claim ? 3 : 2) : 4;
      if (t.status === 3) p.chips += t.total_win_amount;
      won += t.total_win_amount;
    }
    if (won > 0) wallet(p);
    if (p.socket && p.inGame) {
      const data = { next_deal_time: clock(drawAt(round)), last_win_cards: history };
      if (won > 0) data.win_amount = won;
      send(p.socket, 'PICK_THREE_WINNER_DECLARE', data);
      send(p.socket, 'PICK_THREE_TIMER_START', { timer: timerLeft() });
    }
  }
  scheduleRound();
}

function winOf(card, r) {
  const stake = (group, key) => Number((card[group] || {})[key] || 0);
  const sorted = s => s.split('').sort().join('');
  let win = 0;
  ['a', 'b', 'c'].forEach((g, i) => { win += stake(g, r[i]) * PAY.cell; });
  win += stake('straight', r) * PAY.straight;
  for (const [no, bet] of Object.entries(card.box || {})) if (sorted(no) === sorted(r)) win += bet * PAY.box;
  win += (stake('front_pair', r[0] + r[1]) + stake('back_pair', r[1] + r[2]) + stake('split_pair', r[0] + r[2])) * PAY.pair;
  for (const [no, bet] of Object.entries(card.any_two || {})) if ([r[0] + r[1], r[1] + r[2], r[0] + r[2]].includes(no)) win += bet * PAY.pair;
  return win;
}

// card_details: a, b, c map a digit to a stake; box and straight a three-digit number, the pairs a
// two-digit one. Returns the total stake, or null when anything is off.
function stakeOf(card) {
  const keys = { a: /^\d$/, b: /^\d$/, c: /^\d$/, box: /^\d{3}$/, straight: /^\d{3}$/, split_pair: /^\d{2}$/, front_pair: /^\d{2}$/, back_pair: /^\d{2}$/, any_two: /^\d{2}$/ };
  if (!card || typeof card !== 'object') return null;
  let total = 0;
  for (const [group, bets] of Object.entries(card)) {
    if (!keys[group] || !bets || typeof bets !== 'object') return null;
    for (const [no, bet] of Object.entries(bets)) {
      if (!keys[group].test(no) || !Number.isInteger(bet) || bet <= 0) return null;
      total += bet;
    }
  }
  return total > 0 ? total : null;
}

function ticketOf(p, k, card, total, autoClaim) {
  const now = new Date();
  const t = {
    _id: `K${nextId++}`, ticket_id: randomId(), game_id: `PT${1000 + k}`, draw_time: clock(drawAt(k)),
    time_stamp: `${day(now)} ${clock(now)}`, day: day(now), total_bet_amount: total, total_win_amount: 0,
    result_card: '', status: 0, card_details: card, round: k, auto_claim: autoClaim,
  };
  p.tickets.push(t);
  return t;
}

const handlers = {
  GAME_HISTORY: (p, d, reply) => reply({}),
  PICK_THREE_AUTO_ON_OFF: (p, d) => { p.auto_claim = d.auto_claim !== false; },
  PICK_THREE_GAME_INFO: (p, d, reply) => {
    p.inGame = true;
    reply({
      game_state: spinning() ? 'start_spin' : 'game_timer_start', game_id: `PT${1000 + round}`, total_wallet: p.chips,
      user_total_bet_amount: p.tickets.filter(t => t.round === round && t.status === 0).reduce((s, t) => s + t.total_bet_amount, 0),
      next_deal_time: clock(drawAt(round)), last_win_cards: history,
      timer: spinning() ? Math.max(0, Math.ceil((drawAt(round).getTime() + SPIN * 1000 - Date.now()) / 1000)) : timerLeft(),
    });
  },
  PICK_THREE_CLOSE_GAME: (p, d, reply) => { p.inGame = false; reply({}); },
  PICK_THREE_PLACE_BET: (p, d, reply, fail) => {
    const total = stakeOf(d.card_details);
    if (total === null) return fail('Please place a valid bet');
    let rounds = [round];
    if (d.advance_bet) {
      const times = (d.advance_bet_times || []).filter(s => s !== '');
      rounds = times.map(s => [...Array(20).keys()].map(i => round + i).find(k => clock(drawAt(k)) === s));
      if (rounds.length === 0) return fail('Please select a draw time');
      if (rounds.some(k => k === undefined || (k === round && timerLeft() <= 10))) return fail('Draw time is not open');
    } else if (spinning() || timerLeft() <= 10) return fail('Betting is closed for this draw');
    if (total * rounds.length > p.chips) return fail('Insufficient balance');
    p.chips -= total * rounds.length;
    const autoClaim = d.advance_bet ? p.auto_claim : d.auto_claim !== false;
    const tickets = rounds.map(k => ticketOf(p, k, d.card_details, total, autoClaim));
    reply(d.advance_bet ? { is_advance: true, tickets } : { is_advance: false, ...tickets[0] });
    wallet(p);
  },
  PICK_THREE_ADVANCE_DRAW_TIME_SLOT: (p, d, reply) => {
    const slots = [];
    for (let k = round - 3; k <= round + 10; k++) {
      slots.push({ time: clock(drawAt(k)), status: k < round || (k === round && timerLeft() <= 10) ? 'completed' : 'pending' });
    }
    reply({ time_slot: slots });
  },
  PICK_THREE_GAME_HISTORY: (p, d, reply, fail) => {
    let list = p.tickets;
    if (d.is_filter) {
      const from = parseDay(d.start_date), to = parseDay(d.end_date);
      if (!from || !to) return fail('Invalid date');
      list = list.filter(t => parseDay(t.day) >= from && parseDay(t.day) <= to);
    }
    reply({ game_lists: [...list].reverse() });
  },
  PICK_THREE_REPORT: (p, d, reply, fail) => {
    const today = parseDay(day(new Date()));
    const from = d.start_date === '' ? new Date(today.getTime() - 6 * 86400000) : parseDay(d.start_date);
    const to = d.end_date === '' ? today : parseDay(d.end_date);
    if (!from || !to) return fail('Invalid date');
    const game_lists = [];
    for (let t = new Date(from); t <= to && game_lists.length < 366; t.setDate(t.getDate() + 1)) {
      const tickets = p.tickets.filter(x => x.day === day(t) && x.status !== 1);
      const play = tickets.reduce((s, x) => s + x.total_bet_amount, 0);
      game_lists.push({
        date: day(t), play_amount: play, win_amount: tickets.reduce((s, x) => s + x.total_win_amount, 0),
        commission_amount: Math.round(play * COMMISSION * 100) / 100,
      });
    }
    reply({ game_lists });
  },
  PICK_THREE_TICKET_CLAIM: (p, d, reply, fail) => {
    const t = p.tickets.find(x => x.ticket_id === String(d.ticket_id).toUpperCase());
    if (!t) return fail('Invalid ticket');
    if (t.status !== 2) return fail(['Result is not declared yet', 'Ticket is cancelled', '', 'Ticket is already claimed', 'Ticket did not win'][t.status]);
    t.status = 3;
    p.chips += t.total_win_amount;
    reply({ total_win_amount: t.total_win_amount });
    wallet(p);
  },
  PICK_THREE_CANCEL_TICKET: (p, d, reply, fail) => {
    const t = p.tickets.find(x => x.ticket_id === d.ticket_id);
    if (!t) return fail('Invalid ticket');
    if (t.status !== 0 || (t.round === round && (spinning() || timerLeft() <= 10))) return fail('Ticket can not be cancelled');
    t.status = 1;
    p.chips += t.total_bet_amount;
    reply({});
    wallet(p);
  },
  WITHDRAW_DETAILS: (p, d, reply) => reply({
    withdrawable: p.chips, pending: p.transactions.filter(t => t.status === 'pending').reduce((s, t) => s + t.trnx_amount, 0),
  }),
  TRANSACTIONS: (p, d, reply) => reply({ transactions: [...p.transactions].reverse() }),
  PLACE_WITHDRAW_REQUEST: (p, d, reply, fail) => {
    const amount = Number(d.amount);
    if (!/^\d+$/.test(String(d.amount)) || amount <= 0) return fail('Please enter a valid amount');
    if (amount > p.chips) return fail('Insufficient balance');
    p.chips -= amount;
    const now = new Date();
    p.transactions.push({ _id: `T${nextId++}`, withdraw_id: `W${nextId++}`, createdAt: `${day(now)} ${clock(now)}`, status: 'pending', trnx_amount: amount });
    reply({});
    wallet(p);
  },
  CANCEL_WITHDRAW_REQUEST: (p, d, socket) => {
    const t = p.transactions.find(x => x._id === d.wid && x.status === 'pending');
    if (!t) return socket.emit('res', { en: 'CANCEL_WITHDRAW_REQUEST', data: {}, err: true, flag: true, msg: 'No pending request' });
    t.status = 'cancelled';
    p.chips += t.trnx_amount;
    socket.emit('res', { en: 'CANCEL_WITHDRAW_REQUEST', data: {}, err: false, flag: false, msg: '' });
    wallet(p);
  },
  RESET_PASSWORD: (p, d, reply) => {
    if (d.old_password !== p.password) return reply({ message: 'Old password is wrong' }, true);
    if (!d.new_password) return reply({ message: 'Please enter a new password' }, true);
    p.password = d.new_password;
    reply({ message: 'Password changed successfully' });
  },
};

io.on('connection', socket => {
  let player = null;
  socket.on('req', message => {
    const { en, data = {} } = message || {};
    const reply = (body, err = false, msg = '') => send(socket, en, body, err, msg);
    if (en === 'AppLunchDetails') {
      const p = players.get(data.user_name);
      if (!p || p.password !== data.password) return reply({}, true, 'Invalid user name or password');
      if (p.blocked) return send(socket, 'USER_BLOCK', { is_block: true, message: 'Your account is blocked' });
      if (p.socket && p.socket !== socket) send(p.socket, 'OSR');
      p.socket = socket;
      p.inGame = false;
      player = p;
      return reply({
        rejoin: p.tickets.some(t => t.status === 0), _id: p._id, display_user_name: p.display_user_name,
        chips: p.chips, game_winning: 0, table_id: 'pick_three',
      });
    }
    if (en === 'hb') return reply({});
    if (!player || player.socket !== socket || !handlers[en]) return;
    if (en === 'CANCEL_WITHDRAW_REQUEST') return handlers[en](player, data, socket);
    handlers[en](player, data, reply, msg => reply({}, true, msg));
  });
  socket.on('disconnect', () => { if (player && player.socket === socket) player.socket = null; });
});

setInterval(() => {
  if (!spinning() && timerLeft() > 10) room().forEach(p => send(p.socket, 'PICK_THREE_REMAING_TIMER', { timer: timerLeft() }));
}, 30000).unref();
scheduleRound();
console.log(`server stand-in on port ${PORT}`);
