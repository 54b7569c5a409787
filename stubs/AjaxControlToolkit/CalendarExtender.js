/*
 * Client half of the CalendarExtender stand-in (AjaxControlToolkit.cs). Each rendered extender calls
 * CalendarExtender_Create from a startup script, again after every UpdatePanel update that renders
 * it. Clicking the button opens a month grid beside the textbox; clicking a day writes it in the
 * given format, raises the textbox's change event and closes the grid; a click elsewhere closes it.
 */
(function () {
    if (document.getElementById('CalendarExtender__Style')) return;
    var style = document.createElement('style');
    style.id = 'CalendarExtender__Style';
    style.textContent =
        '.CalendarExtender__Popup { position: absolute; z-index: 1000; padding: 4px; background: #fff; border: 1px solid #777; box-shadow: 2px 2px 4px rgba(0,0,0,.3); font: 12px Verdana, Arial, sans-serif; color: #222; }' +
        '.CalendarExtender__Title { display: flex; justify-content: space-between; align-items: center; margin-bottom: 4px; font-weight: bold; }' +
        '.CalendarExtender__Title a { padding: 0 6px; color: #1c3150; text-decoration: none; cursor: pointer; }' +
        '.CalendarExtender__Popup table { border-collapse: collapse; }' +
        '.CalendarExtender__Popup th { padding: 2px 4px; color: #555; font-weight: normal; }' +
        '.CalendarExtender__Popup td a { display: block; padding: 2px 4px; text-align: right; color: #222; text-decoration: none; cursor: pointer; }' +
        '.CalendarExtender__Popup td a:hover { background: #dfe8f6; }' +
        '.CalendarExtender__Popup td a.CalendarExtender__Today { border: 1px solid #1c3150; }' +
        '.CalendarExtender__Popup td a.CalendarExtender__Selected { background: #1c3150; color: #fff; }';
    document.getElementsByTagName('head')[0].appendChild(style);
})();

function CalendarExtender_Create(o, shown, hidden) {
    var box = document.getElementById(o.target), button = document.getElementById(o.button), popup = null;

    // The format's parts: runs of d, M or y, quoted literals, and any other text as it is.
    var parts = o.format.match(/d+|M+|y+|'[^']*'|[^dMy']+/g) || [];

    function pad(n) { return (n < 10 ? '0' : '') + n; }

    function write(date) {
        return parts.map(function (p) {
            switch (p) {
                case 'd': return '' + date.getDate();
                case 'dd': return pad(date.getDate());
                case 'M': return '' + (date.getMonth() + 1);
                case 'MM': return pad(date.getMonth() + 1);
                case 'MMM': return o.shortMonths[date.getMonth()];
                case 'MMMM': return o.months[date.getMonth()];
                case 'yy': return pad(date.getFullYear() % 100);
                case 'yyyy': return '' + date.getFullYear();
            }
            return p.charAt(0) == "'" ? p.slice(1, -1) : p;
        }).join('');
    }

    // The date in the box if it is written in the format, else null.
    function read(text) {
        var fields = [];
        var pattern = parts.map(function (p) {
            if (/^(d|dd|M|MM|yy|yyyy|MMM|MMMM)$/.test(p)) {
                fields.push(p);
                return p.charAt(0) == 'y' ? '(\\d{' + p.length + '})' : p.length > 2 ? '(\\S+?)' : '(\\d{1,2})';
            }
            return (p.charAt(0) == "'" ? p.slice(1, -1) : p).replace(/[.*+?^${}()|[\]\\\/]/g, '\\$&');
        }).join('');
        var match = new RegExp('^\\s*' + pattern + '\\s*$', 'i').exec(text);
        if (!match) return null;
        var day = 1, month = 0, year = new Date().getFullYear();
        fields.forEach(function (f, i) {
            var v = match[i + 1];
            if (f.charAt(0) == 'd') day = +v;
            else if (f.charAt(0) == 'y') year = f.length == 2 ? 2000 + +v : +v;
            else if (f.length <= 2) month = v - 1;
            else month = (f == 'MMM' ? o.shortMonths : o.months).map(function (m) { return m.toLowerCase(); }).indexOf(v.toLowerCase());
        });
        var date = new Date(year, month, day);
        return date.getMonth() == month && date.getDate() == day ? date : null;
    }

    function sameDay(a, b) { return a && b && a.toDateString() == b.toDateString(); }

    function link(text, className, onClick) {
        var a = document.createElement('a');
        a.textContent = text;
        if (className) a.className = className;
        a.onclick = function (e) { e.preventDefault(); onClick(); };
        return a;
    }

    // Fills the pop-up with the month of 'first', weeks starting on o.firstDay.
    function fill(first, selected) {
        popup.innerHTML = '';
        var title = document.createElement('div');
        title.className = 'CalendarExtender__Title';
        title.appendChild(link('\u2039', 'CalendarExtender__Prev', function () { fill(new Date(first.getFullYear(), first.getMonth() - 1, 1), selected); }));
        title.appendChild(document.createTextNode(o.months[first.getMonth()] + ' ' + first.getFullYear()));
        title.appendChild(link('\u203a', 'CalendarExtender__Next', function () { fill(new Date(first.getFullYear(), first.getMonth() + 1, 1), selected); }));
        popup.appendChild(title);

        var table = document.createElement('table'), row = table.insertRow(-1);
        for (var i = 0; i < 7; i++) {
            var th = document.createElement('th');
            th.textContent = o.days[(o.firstDay + i) % 7];
            row.appendChild(th);
        }
        var blanks = (first.getDay() - o.firstDay + 7) % 7, today = new Date();
        row = table.insertRow(-1);
        for (i = 0; i < blanks; i++) row.insertCell(-1);
        for (var date = new Date(first); date.getMonth() == first.getMonth(); date.setDate(date.getDate() + 1)) {
            if (row.cells.length == 7) row = table.insertRow(-1);
            var picked = new Date(date);
            row.insertCell(-1).appendChild(link(date.getDate(),
                sameDay(date, selected) ? 'CalendarExtender__Selected' : sameDay(date, today) ? 'CalendarExtender__Today' : '',
                function () { pick(this); }.bind(picked)));
        }
        popup.appendChild(table);
    }

    function place() {
        var r = box.getBoundingClientRect(), w = popup.offsetWidth, h = popup.offsetHeight;
        var left = { BottomLeft: r.left, TopLeft: r.left, BottomRight: r.right - w, TopRight: r.right - w, Right: r.right, Left: r.left - w }[o.position];
        var top = { BottomLeft: r.bottom, BottomRight: r.bottom, TopLeft: r.top - h, TopRight: r.top - h, Right: r.top, Left: r.top }[o.position];
        popup.style.left = (left + window.pageXOffset) + 'px';
        popup.style.top = (top + window.pageYOffset) + 'px';
    }

    function onDocumentDown(e) {
        if (!popup.contains(e.target) && !button.contains(e.target)) close();
    }

    function open() {
        var selected = read(box.value), shownDate = selected || new Date();
        popup = document.createElement('div');
        popup.className = 'CalendarExtender__Popup';
        popup.id = o.target + '_popup';
        document.body.appendChild(popup);
        fill(new Date(shownDate.getFullYear(), shownDate.getMonth(), 1), selected);
        place();
        document.addEventListener('mousedown', onDocumentDown, true);
        if (shown) shown();
    }

    function close() {
        document.removeEventListener('mousedown', onDocumentDown, true);
        popup.parentNode.removeChild(popup);
        popup = null;
        if (hidden) hidden();
    }

    function pick(date) {
        box.value = write(date);
        box.dispatchEvent(new Event('change', { bubbles: true }));
        close();
    }

    button.addEventListener('click', function (e) {
        e.preventDefault();
        if (popup) close(); else open();
    });
}
